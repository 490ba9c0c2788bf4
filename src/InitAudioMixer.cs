/*
 * On Awake, gives the serialized mixer to the shared game instance and then applies the stored
 * volumes to it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class InitAudioMixer : MonoBehaviour
{
    [SerializeField] private AudioMixer _audioMixer;
    private void Awake()
    {
        GameInstance.Instance.AudioMixer = _audioMixer;
        AudioSetter.SetAudioData();
    }
}
