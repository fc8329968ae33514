/*
 * Checks the distance from the main camera to this object every frame. It fires InRangeEvent on
 * entering range and OnOutOfRangeEvent on leaving, once per crossing rather than every frame.
 * _isInRange carries that state between frames, and the editor gizmo reads it to draw the range
 * circle red while inside and grey otherwise.
 */
using Shapes;
using UnityEngine;
using UnityEngine.Events;
using Draw = Shapes.Draw;

namespace Calnoro.VME.Behaviours
{
    public class PlayerSensor : MonoBehaviour
    {
        [SerializeField] private float range = 4;

        [SerializeField] private UnityEvent InRangeEvent;
        [SerializeField] private UnityEvent OnOutOfRangeEvent;
        private bool _isInRange;

        private void Update()
        {
            // Full 3D distance, inclusive: with range 4, a camera exactly 4 units away counts as
            // in range.
            if (Vector3.Distance(Camera.main.transform.position, transform.position) <= range)
            {
                if (!_isInRange)
                {
                    InRangeEvent.Invoke();
                }

                _isInRange = true;
            }
            else
            {
                if (_isInRange)
                {
                    OnOutOfRangeEvent.Invoke();
                }

                _isInRange = false;
            }
        }

        private void OnDrawGizmos()
        {
            Draw.LineGeometry = LineGeometry.Volumetric3D;
            Draw.ThicknessSpace = ThicknessSpace.Pixels;
            Draw.Thickness = 4f;

            if (_isInRange)
            {
                Draw.Color = Color.red;
            }
            else
            {
                Draw.Color = Color.grey;
            }

            var arcCenter = transform.position  + new Vector3(0, 0.01f, 0);
            Draw.Arc(arcCenter, transform.up, range, 0f, Mathf.PI * 2f);
        }
    }
}
