/*
 * Reacts to trigger hits by widening a damage bar and playing a hit sound, plus a passenger voice
 * when the stored free flag is 0 and the passenger flag is 1. Start hides every sound object, and
 * StopDamageSound hides them again a second after the latest hit.
 */
using UnityEngine;

public class DamageHandleScript : MonoBehaviour
{
    public GameObject DamageImage;
    int cont;
    public GameObject DamageScreen;
    public GameObject DamageSound;

    public GameObject MensLodSound;
    public GameObject GirlScreamingSound;

	void Start ()
    {
        DamageSound.gameObject.SetActive(false);

        MensLodSound.gameObject.SetActive(false);
        GirlScreamingSound.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    void  OnTriggerEnter(Collider other)
    {
        DamageSound.gameObject.SetActive(true);
        Debug.Log("Demage sound");
        Vector3 scale = DamageImage.transform.localScale;
        Debug.Log(scale + "Scale is ");
        // Only x grows, by 0.01 per hit, so a bar starting at x 0.5 reaches 1 after fifty hits.
        scale = new Vector3(scale.x + 0.01f, scale.y, scale.z);
        DamageImage.transform.localScale = scale;
        Debug.Log("rickShaw is bagginging");
        if (PlayerPrefs.GetInt("isfree") == 0)
        {
            Debug.Log("Free mod is off");
            if (PlayerPrefs.GetInt("passenger") == 1)
            {
                int selectedTask = PlayerPrefs.GetInt("SelectedTask");
                Debug.Log(selectedTask + "num is");

                // A missing SelectedTask key reads as 0, so it picks the scream, while any other
                // task picks the men's sound.
                if (selectedTask == 0 || selectedTask == 1)
                {
                    GirlScreamingSound.gameObject.SetActive(true);
                }
                else
                {
                    Debug.Log("passenger is on");
                    MensLodSound.gameObject.SetActive(true);
                }
            }

        }

        if (scale.x >= 1)
        {

            DamageScreen.gameObject.SetActive(true);
        }
        // The latest hit's stop replaces any pending one, so each hit's sounds last a full second.
        CancelInvoke("StopDamageSound");
        Invoke("StopDamageSound", 1.0f);


    }
    /// <summary>
    /// All three sounds are hidden together, so a voice started by a hit stops with the hit sound.
    /// </summary>
    void StopDamageSound()
    {
        DamageSound.gameObject.SetActive(false);

        MensLodSound.gameObject.SetActive(false);
        GirlScreamingSound.gameObject.SetActive(false);
    }
}
