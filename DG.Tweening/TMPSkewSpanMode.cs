using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
#if UNITY_EDITOR
using DG.DOTweenEditor;
using DG.DOTweenEditor.Core;
using UnityEditor;
#endif

namespace DG.Tweening
{
    #region ENUMS

    public enum TMPSkewSpanMode { Default, AsMaxSkewFactor }

    #endregion
}
