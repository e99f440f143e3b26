// Stand-in for 2D Toolkit: the UI's audio source (its mute is what the settings switch).
using UnityEngine;

public class tk2dUIAudioManager : MonoBehaviour
{
    static tk2dUIAudioManager instance;

    public static tk2dUIAudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<tk2dUIAudioManager>();
                if (instance == null) instance = new GameObject("tk2dUIAudioManager").AddComponent<tk2dUIAudioManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (GetComponent<AudioSource>() == null) gameObject.AddComponent<AudioSource>();
    }
}
