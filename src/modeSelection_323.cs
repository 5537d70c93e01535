/*
 * Handles the mode menu buttons. Each button plays buttonSound on this object's AudioSource and
 * sets the GlobalScripts mode flags before loading a scene. Free mode shows the loading panel and
 * loads "PrewScene" after a delay that depends on Elnovexlocal.Ads_purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class modeSelection_323 : MonoBehaviour

{
    public AudioClip buttonSound;
    public GameObject nextbtn;
    public GameObject loading;

    public Transform GOLocationSpot;

    private void Awake()
    {
     
    }
    /// <summary>
    /// Clears the saved "modeSelection" value and sets timeScale back to 1 so the menu runs
    /// unpaused.
    /// </summary>
    void Start()
    {
       
        // Reset mode selection
        PlayerPrefs.SetInt("modeSelection", 0);

        //Make sure the game is not paused
        Time.timeScale = 1;

    }
    public void chalangemod()
    {
        GlobalScripts.modeSelection = true;
        GlobalScripts.isFreeMode = false;
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        SceneManager.LoadScene("level selection_323");
       
    }
    public void ButtonNexLevel()
    {
      GetComponent<AudioSource>().PlayOneShot(buttonSound);

       GlobalScripts.modeSelection = false;
      GlobalScripts.isFreeMode = true;
        OnLoading();
        // Invoke finds ScreenLoad by its name string, so renaming that method stops the scene
        // load. The delay is 0 seconds with Ads_purchase set and 10 otherwise.
        if (Elnovexlocal.Ads_purchase)
        {
            Invoke("ScreenLoad", 0f);
           
        }
        else
        {
            Invoke("ScreenLoad", 10f);

         }


    }

   
    public void OnBtnBack()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
       
        // Loads the scene one build index below the current one, e.g. from 3 to 2.
        Application.LoadLevel(Application.loadedLevel - 1);
    }



    // Update is called once per frame
    void Update()
    { 
    // The arrow keys call the same handlers as the buttons, which only play the click sound.
    if (Input.GetKeyDown(KeyCode.RightArrow))
    {
            ShowNext();
        }

    if (Input.GetKeyDown(KeyCode.LeftArrow))
    {
            ShowPrevious();
        }
}
 

    public void ShowNext()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
    }
    public void ShowPrevious()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
    }

    public void OnLoading()
    {
        loading.gameObject.SetActive(true);
    }
    public void ScreenLoad()
    {
            SceneManager.LoadScene("PrewScene");
     
        
    }
}
