/*
 * Keeps one audio source alive across scene loads and lets other code play one-shot clips on it;
 * an extra instance found at Awake destroys itself.
 */
namespace RoverGo.UI.Common {
    using UnityEngine;

    public class PreserveBetweenScenesAudioSource : MonoBehaviour {
        private AudioSource _audioSource;

        public PreserveBetweenScenesAudioSource() {}

        protected void Awake() {
            DontDestroyOnLoad(this);

            // When another instance already exists the count exceeds one, and this object's
            // GameObject is destroyed.
            if (FindObjectsOfType(GetType()).Length > 1) {
                Destroy(gameObject);
            }

            // PlayOneShot needs an AudioSource on the same object.
            this._audioSource = GetComponent<AudioSource>();
        }

        public void PlayOneShot(AudioClip clip){
            this._audioSource.PlayOneShot(clip);
        }
    }
}
