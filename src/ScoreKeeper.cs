/*
 * Keeps playerScore across scene loads in one persistent instance. The first instance registers
 * itself and is kept through loads. Any later copy disables its GameObject and removes this
 * component.
 */
using TMPro;
using UnityEngine;

public class ScoreKeeper : MonoBehaviour
{
    public int playerScore;    
    static ScoreKeeper instance;
    
    
        void Awake()
    {
        ManageSingleton();
    }

    void ManageSingleton()
    {
        if (instance != null)
        {
            gameObject.SetActive(false);
            Destroy(this);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
