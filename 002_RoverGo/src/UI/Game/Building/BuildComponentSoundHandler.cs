/*
 * Plays a shared building sound when this object's parent changes its horizontal scale between
 * frames while this object's renderer is enabled. Start finds the AudioSource on the object named
 * BuildingAudioSource and records the parent's scale. Each read of Stretch compares against that
 * record and then refreshes it.
 */
using System;
using UnityEngine;

namespace RoverGo.UI.Game.Building
{
    public class BuildComponentSoundHandler : MonoBehaviour
    {
        private Vector3 _oldScale;
        private AudioSource _audioSource;

        private bool Stretch
        {
            get
            {
                // A change of more than 0.01, for example 1.00 to 1.02, counts as a stretch.
                // Without a parent it is false, and the record resets to zero.
                var stretch = transform.parent != null && Math.Abs(transform.parent.localScale.x - _oldScale.x) > 0.01;
                _oldScale = transform.parent != null ? transform.parent.localScale : Vector3.zero;

                return stretch;
            }
        }

        private void Start()
        {
            _audioSource = GameObject.Find("BuildingAudioSource").GetComponent<AudioSource>();
            _oldScale = transform.parent != null ? transform.parent.localScale : Vector3.zero;
        }

        private void Update()
        {
            if (!_audioSource.isActiveAndEnabled)
            {
                return;
            }

            if (Stretch && GetComponent<Renderer>().enabled)
            {
                // A playing clip is not restarted during its first third. With a 0.9 s clip, a
                // stretch at 0.2 s is ignored, while one at 0.4 s restarts it.
                if (_audioSource.isPlaying && _audioSource.time < _audioSource.clip.length / 3f)
                {
                    return;
                }

                _audioSource.Play();
            }
        }
    }
}
