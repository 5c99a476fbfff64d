/*
 * Plays a random channel clip from channels on start. Each Pillow hit plays channelChange and then
 * switches to another random clip. The clip that is playing is kept out of the list and returned
 * to it on the next change, so a switch never repeats the current channel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TelevisionChannels : MonoBehaviour
{
    public AudioClip channelChange;
    public List<AudioClip> channels;

    private AudioSource source;
    private AudioClip currentChannel;

    void Start()
    {
        source = gameObject.GetComponent<AudioSource>();
        StartCoroutine(changeChannel());
    }

    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Pillow")
        {
            source.clip = channelChange;
            source.Play();
            StartCoroutine(changeChannel());
        }
    }

    public IEnumerator changeChannel()
    {
        // channels must hold at least one clip when this runs, or the index lookup fails.
        int idx = Random.Range(0, channels.Count);


        if (source.isPlaying)
        {
            // Waits for the clip that is playing, such as the channelChange sound, to finish.
            // WaitForSeconds uses scaled time.
            yield return new WaitForSeconds(source.clip.length);
        }
        if (currentChannel == null)
        {
            currentChannel = channels[idx];
            channels.RemoveAt(idx);

        }
        else
        {
            // idx was drawn before the old clip is re-added at the end of the list, so the clip
            // just played cannot be picked. With 3 clips left, idx is 0 to 2 and the old clip
            // lands at index 3.
            channels.Add(currentChannel);
            currentChannel = channels[idx];
            channels.RemoveAt(idx);
        }
        source.Stop();
        source.clip = currentChannel;
        source.Play();
    }
}
