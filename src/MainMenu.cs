/*
 * Draws the main menu with immediate-mode GUI and keeps the music and sound settings as
 * "True"/"False" strings in PlayerPrefs. Start normalises both keys so anything other than "False"
 * is stored as "True", sets the listener volume from the sound key, and loads the button textures.
 * Update toggles the quit dialog on Escape and switches the menu music object from the music key
 * each frame, so a music click in OnGUI takes effect on the next Update. OnGUI draws either the
 * menu or the quit dialog, chosen by the static isQuit flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    
   
    private bool isPause;
   
    public GUIStyle missionBtn;




    public GUIStyle musicOnText;
   

    public GUIStyle musicOffText;




    public GUIStyle texShare;
    public GUIStyle texApp;

    public GUIStyle texSoundOn;

    public GUIStyle texSoundOff;

    public Texture texTitle;

    public Texture texBGQuit;
    public GUIStyle texQuit;

    public GUIStyle texNo;
    
    /// <summary>
    /// Static, so it is shared across instances; Escape toggles it and the No button clears it.
    /// </summary>
    public static bool isQuit;
    
    public GUISkin mySkin;
    public int playerHealth;

    /// <summary>
    /// Set to true only by the mission button in this class.
    /// </summary>
    public static bool isPlay;
    /// <summary>
    /// Screen size cached in Awake; every GUI rect is a fraction of these.
    /// </summary>
    private float SW;
    private float SH;

   
   



    

    private Rect rectTryMe;
    private bool istexTryMe;



    public GameObject MenuAudio;

   



  
   
    public static AndroidJavaClass pluginClass;
    public static AndroidJavaObject  jObject;
    


    /// <summary>
    /// SW and SH are read once here, so all later layout uses the screen size at Awake.
    /// </summary>
    void Awake()
    {
        SW = Screen.width;
        SH = Screen.height;
        // A square with sides 25.6% of screen height in the bottom-left corner; at 1080 high it is
        // 276.48 wide at y 803.52, since GUI y grows downward.
        rectTryMe = new Rect(0, Screen.height - Screen.height * 0.256f, Screen.height * 0.256f, Screen.height * 0.256f);
        istexTryMe = true;
    }


    

    void Start()
    {
        AdsManager.SharedObject().ShowBanner();

        // Rewriting the key makes a missing or unexpected value become "True", so later checks
        // only meet the two strings.
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {

           
            PlayerPrefs.SetString("MusicOn", "False");
            PlayerPrefs.Save();

        }
        else
        {

            PlayerPrefs.SetString("MusicOn", "True");
            PlayerPrefs.Save();

        }
        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            // Volume 0 silences everything heard through the AudioListener, not just the menu.
            AudioListener.volume = 0;

            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();

        }
        else
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();

        }
        LoadMyResources();

        
       
    }
 
    void OnEnable()
    {

    }

    void OnApplicationPause(bool paused)
    {

    }
    void Update()
    {
        
        // GetKeyDown fires once per press; on Android the back button also arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {


            isQuit = !isQuit;


        }




        // After Start's normalisation exactly one of these two checks holds.
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            MenuAudio.gameObject.SetActive(true );
        }
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            MenuAudio.gameObject.SetActive(false);
        }
        
       
    }
    void OnGUI()
    {
        GUI.skin = mySkin;
     
        if (isQuit == false)
        {
              // Left margin 0.15 plus width 0.7 leaves 0.15 on the right, so the title is centred.
              GUI.DrawTexture(new Rect(SW * 0.15f, SH * 0.02f, SW * 0.7f, SH * 0.3f), texTitle);
           
          
            // The button picture shows the current state; a click only flips the stored key, and
            // Update switches the audio object.
            if (PlayerPrefs.GetString("MusicOn") == "True")
            {
                if (GUI.Button(new Rect(SW  * 0.01f, SH  * 0.5f, SW  * 0.3f, SH  * 0.1f), string.Empty, musicOnText))
                {
                  
                    PlayerPrefs.SetString("MusicOn", "False");
                    PlayerPrefs.Save();


                }

            }
            else
            {
                if (GUI.Button(new Rect(SW  * 0.01f, SH  * 0.5f, SW  * 0.3f, SH  * 0.1f), string.Empty, musicOffText))
                {
                  
                    PlayerPrefs.SetString("MusicOn", "True");
                    PlayerPrefs.Save();

                }
            }
            if (PlayerPrefs.GetString("SoundOn") == "True") 
            {
                // x is 85% across the screen; at 1920 wide the button starts at 1632 and is 172.8
                // wide.
                if (GUI.Button(new Rect(SW  - SW  * 0.15f , SH  * 0.77f, SW  * 0.09f, SH  * 0.15f), string.Empty, texSoundOn))
                {
                    
                   // Sound takes effect at once through the listener volume and is also persisted.
                   AudioListener.volume = 0;
                    PlayerPrefs.SetString("SoundOn", "False");
                    PlayerPrefs.Save();

                }

            }
            else
            {
                if (GUI.Button(new Rect(SW  - SW  * 0.15f , SH  * 0.77f, SW  * 0.09f, SH  * 0.15f), string.Empty, texSoundOff))
                {
                   AudioListener.volume = 1;
                   PlayerPrefs.SetString("SoundOn", "True");
                   PlayerPrefs.Save();

                }
            }



           

            if (GUI.Button(new Rect(SW  * 0.01f, SH  * 0.35f, SW  * 0.3f, SH  * 0.1f), string.Empty, missionBtn))
            {

               
                AdsManager.SharedObject().HideBanner();
                AdsManager.SharedObject().ShowAdmobInterstitial();

                // StartCoroutine runs Load up to its first yield immediately, so the activity
                // indicator starts before the scene at build index 1 is requested.
                StartCoroutine(Load());
                Application.LoadLevel(1);
                MainMenu.isPlay = true;


            }

            


            if (GUI.Button(new Rect(SW  * 0.01f, SH * 0.65f , SW  * 0.3f, SH  * 0.1f),string.Empty,texApp))
            {
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
             
            }
            if (GUI.Button(new Rect(SW * 0.01f, SH * 0.8f, SW * 0.3f, SH * 0.1f), string.Empty, texShare))
            {

                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.heli.forest.base.camp.attack");
                
               
            }
        }
        else
        {
           
            GUI.DrawTexture(new Rect(SW  * 0.25f, SH  * 0.25f,SW  * 0.55f, SH  * 0.55f), texBGQuit);
           

            // Quit and No sit on the same row at 60% of screen height, the No button 25% of screen
            // width further right.
            if (GUI.Button(new Rect(SW  * 0.3f, SH  * 0.3f + SH  * 0.3f, SW  * 0.13f, SH  * 0.13f),string.Empty, texQuit))
            {
                 Application.Quit();
            }
            if (GUI.Button(new Rect(SW  * 0.3f + SW  * 0.25f        ,SH  * 0.3f + SH  * 0.3f        , SW  * 0.13f, SH  * 0.13f),string.Empty, texNo))
            {
                MainMenu.isQuit = false;
             
            }


        }




       
    }


   
    /// <summary>
    /// Textures are looked up by name in Resources; a missing or wrong-typed asset gives null
    /// through "as", leaving that style state without a background. Hover and active share the
    /// selected image.
    /// </summary>
    public void LoadMyResources() 
    {
        missionBtn.normal.background = Resources.Load("missionBtn") as Texture2D;
        missionBtn.hover.background = Resources.Load("missionbtnsel") as Texture2D;
        missionBtn.active.background = Resources.Load("missionbtnsel") as Texture2D;


        musicOnText.normal.background = Resources.Load("musicOn") as Texture2D;

        musicOffText.normal.background = Resources.Load("musicOff") as Texture2D;

        texShare.normal.background = Resources.Load("rate") as Texture2D;
        texShare.hover.background = Resources.Load("rate_sel") as Texture2D;
        texShare.active.background = Resources.Load("rate_sel") as Texture2D;

        texApp.normal.background = Resources.Load("texApp") as Texture2D;
        texApp.hover.background = Resources.Load("texApp1") as Texture2D;
        texApp.active.background = Resources.Load("texApp1") as Texture2D;

        texSoundOn.normal.background = Resources.Load("texSoundOn") as Texture2D;
        texSoundOff.normal.background = Resources.Load("texSoundOff") as Texture2D;

        // These two overwrite whatever texture was assigned in the inspector.
        texTitle = Resources.Load("texTitle", typeof(Texture)) as Texture;
        texBGQuit = Resources.Load("texQuit", typeof(Texture)) as Texture;



        texQuit.normal.background = Resources.Load("exit") as Texture2D;
        texQuit.hover.background = Resources.Load("exit-selector") as Texture2D;
        texQuit.active.background = Resources.Load("exit-selector") as Texture2D;

        texNo.normal.background = Resources.Load("exitnor") as Texture2D;
        texNo.hover.background = Resources.Load("exitpre") as Texture2D;
        texNo.active.background = Resources.Load("exitpre") as Texture2D;
        


    }

    public IEnumerator Load()
    {
        // Starts the large Android activity indicator; the zero-second wait yields once before the
        // coroutine ends.
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        yield return new WaitForSeconds(0);

    }

    
}
