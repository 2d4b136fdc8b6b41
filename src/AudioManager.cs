/*
 * Wraps five AudioSource references, each assigned in the Inspector, behind one public method
 * apiece. Gameplay scripts find this component and call a method to play a sound by name. Each
 * method calls Play with no null check, so every source must be assigned.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [SerializeField] private AudioSource fireSound;
    [SerializeField] private AudioSource jumpSound;
    [SerializeField] private AudioSource gotHitVirusSound;
    [SerializeField] private AudioSource gatherBrandSound;
    [SerializeField] private AudioSource giveBloodSound;

    public void playFireSound()
    {
        fireSound.Play();
    }

    public void playJumpSound()
    {
        jumpSound.Play();
    }

    public void playGotHitVirusSound()
    {
        gotHitVirusSound.Play();
    }

    public void playGatherBrandSound()
    {
        gatherBrandSound.Play();
    }

    public void playGiveBloodSound()
    {
        giveBloodSound.Play();
    }
}
