/*
 * Plays the Select clip whenever any of four menu buttons is clicked, by hooking one shared
 * handler to each button in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (AudioSource))]
public class MenuAudio : MonoBehaviour
{
    public AudioClip Select;

    public Button start;
    public Button options;
    public Button exit;
    public Button back;

    private AudioSource audio;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        // All four button fields must be assigned before Start runs.
        start = start.GetComponent<Button>();
        options = options.GetComponent<Button>();
        exit = exit.GetComponent<Button>();
        back = back.GetComponent<Button>();

        start.onClick.AddListener(TaskOnClick);
        options.onClick.AddListener(TaskOnClick);
        exit.onClick.AddListener(TaskOnClick);
        back.onClick.AddListener(TaskOnClick);
    }

    void Update()
    {

    }

    void TaskOnClick()
    {
        // Plays at 70% volume, and rapid clicks overlap rather than cutting off an earlier sound.
        audio.PlayOneShot(Select, 0.7f);
    }
}
