/*
 * Moves a selection index through a vehicle carousel on next and previous presses, passes it to
 * the Animator's "VehicleSelectedNo" parameter and saves the chosen vehicle in PlayerPrefs under
 * "SelectedBus".
 */
using UnityEngine;

public class CameAnimScript : MonoBehaviour
{

    Animator anim;

    public GameObject NextBtn;


    /// <summary>
    /// Starts at 0, matching the "SelectedBus" value written in Start.
    /// </summary>
    private int SelectedRikshawIndex = 0;


    // Use this for initialization
    void Start()
    {

        anim = transform.GetComponent<Animator>();
        PlayerPrefs.SetInt("SelectedBus", 0);

        Debug.Log(anim.name);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PressNext()
    {
        NextBtn.gameObject.SetActive(false);

        SelectedRikshawIndex++;
        // Forward wraps past 4 to 1, not 0, so pressing next at 4 gives 1.
        if (SelectedRikshawIndex == 5)
        {
            SelectedRikshawIndex = 1;
        }

        Debug.Log("press nexst");
        // Index 4 is saved as 0, the same value as the start position.
        if (SelectedRikshawIndex == 4)
        {
            PlayerPrefs.SetInt("SelectedBus", 0);
        }
        else
        {
            PlayerPrefs.SetInt("SelectedBus", SelectedRikshawIndex);
        }
        anim.SetInteger("VehicleSelectedNo", SelectedRikshawIndex);

    }

    public void PressPrevious()
    {



        SelectedRikshawIndex--;
        // Backward wraps from 0 to 4, which is again saved as 0.
        if (SelectedRikshawIndex == -1)
        {
            SelectedRikshawIndex = 4;
        }
        Debug.Log("press nexst");

        anim.SetInteger("VehicleSelectedNo", SelectedRikshawIndex);
        anim.SetFloat("Back", -1);


        if (SelectedRikshawIndex == 4)
        {
            PlayerPrefs.SetInt("SelectedBus", 0);
        }
        else
        {
            PlayerPrefs.SetInt("SelectedBus", SelectedRikshawIndex);
        }
        Debug.Log("press previous");
    }

    void TriggerForFinish()
    {
        // Shows the button that PressNext hides.
        NextBtn.gameObject.SetActive(true);
    }


    public void PlayClick()
    {


    }
    public void CancelClick()
    {
    }
}
