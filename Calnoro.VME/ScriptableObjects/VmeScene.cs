/*
 * An asset describing one scene: CinematicController loads it by SceneFilename, PlayerController
 * warps to its StartPosition and StartRotation, and the other fields hold display data and an
 * addressable reference. CreateAssetMenu lets instances be created from the editor's asset menu.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Calnoro.VME.ScriptableObjects
{
    [CreateAssetMenu]
    public class VmeScene : ScriptableObject
    {
        [SerializeField]
        string sceneFilename;

        [SerializeField] string sceneDisplayName;
        [SerializeField] AssetReference addressableScene;
        [SerializeField] Texture2D thumbnail;
        /// <summary>
        /// The text area shows 10 to 33 lines in the inspector.
        /// </summary>
        [TextArea(10, 33)] [SerializeField] string description;
        /// <summary>
        /// PlayerController treats a zero vector as unset and then skips the start warp.
        /// </summary>
        [SerializeField] Vector3 startPosition;
        [SerializeField] Quaternion startRotation;

        public string SceneFilename
        {
            get => sceneFilename;
            set => sceneFilename = value;
        }

        public string SceneDisplayName
        {
            get => sceneDisplayName;
            set => sceneDisplayName = value;
        }

        public AssetReference AddressableScene
        {
            get => addressableScene;
            set => addressableScene = value;
        }

        public Texture2D Thumbnail
        {
            get => thumbnail;
            set => thumbnail = value;
        }

        public string Description
        {
            get => description;
            set => description = value;
        }

        public Vector3 StartPosition
        {
            get => startPosition;
            set => startPosition = value;
        }

        public Quaternion StartRotation
        {
            get => startRotation;
            set => startRotation = value;
        }
    }
}
