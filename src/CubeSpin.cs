/*
 * Spins this object every frame, and moves it forward along its local z axis only while musicM's
 * audio clip has a sample rate from 60 to 250 Hz.
 */
using UnityEngine;

public class CubeSpin : MonoBehaviour
{
    public GameObject musicM;

    AudioSource audioSource;
    private int Freq = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        audioSource = musicM.GetComponent<AudioSource>();

        Freq = audioSource.clip.frequency;

        // The 3-degree x and y turns are per frame, not scaled by deltaTime, so their speed
        // follows the frame rate.
        transform.Rotate(3, 3, 75 * Time.deltaTime);

        transform.Rotate(Vector3.up * 25 * Time.deltaTime);

        if (Freq <= 250 && Freq >= 60)
        { transform.Translate(0, 0, 1 * Time.deltaTime); }
        else
        { transform.Translate(0, 0, 0 * Time.deltaTime); }
    }
}
