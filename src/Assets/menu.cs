/*
 * Draws the main menu with immediate-mode GUI: music and sound toggles kept as "True"/"False"
 * strings in PlayerPrefs, a mission button that loads scene 1, more-apps and rate buttons, and a
 * quit dialog that Escape opens and closes. Start normalizes the two preferences and loads the
 * button textures from Resources. OnEnable starts the ads, and Update makes the menu music object
 * follow MusicOn. The static isQuit flag is also read by the orbit camera, which stops while the
 * dialog is open.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	bool isPause;
	public GUIStyle missionBtn;
	public GUIStyle musicOnText,musicOffText;
	public GUIStyle texShare;
	public GUIStyle texApp;
	public GUIStyle texSoundOn;
	public GUIStyle texSoundOff;
	Texture texTitle;
	Texture texBG;
	Texture texQuitBG;
	public GUIStyle texQuit;
	public GUIStyle texNo;
	public static bool isQuit;
	public GUISkin mySkin;
	public Share shareClass;
	public int playerHealth;
	float SW,SH;
	public GameObject MenuAudio;
	
	
	public virtual void Awake ()
			{
					// Screen size is read once here, and every GUI rect in OnGUI is a fraction of
					// these cached values; for example, a button SW*0.13 wide is 104 px on an 800
					// px screen.
					SW = Screen.width ;
					SH = Screen.height;	
			}
	
	
	public virtual void Start () 
			{
			 
					LoadMyResources();
					
						 // Rewrites each preference so only "True" or "False" remains: "False"
						 // stays, and any other value, including a key never set, becomes "True",
						 // so both default to on.
						 if (PlayerPrefs.GetString("MusicOn") == "False")
						{
							PlayerPrefs.SetString("MusicOn","False");
							 PlayerPrefs.Save();	
						}
						else
						{
							PlayerPrefs.SetString("MusicOn","True");
							 PlayerPrefs.Save();	
						}
						
						if (PlayerPrefs.GetString("SoundOn") == "False")
						{
							PlayerPrefs.SetString("SoundOn","False");
							PlayerPrefs.Save();	
						}
						else
						{
							PlayerPrefs.SetString("SoundOn","True");
							 PlayerPrefs.Save();	
						}
			 }
			 
public virtual void OnEnable () 
{
				AdsManager.GetInstance().InitiateAds();	
				AdsManager.ShowBannerBC();
				AdsManager.ShowAd();	 	
 }
 			 
 public virtual void Update () 
	 {
					// Escape opens or closes the quit dialog, and OnGUI draws either the main
					// buttons or the dialog depending on this flag.
					if(Input.GetKeyDown(KeyCode.Escape))
					isQuit = !isQuit;
					
		
					// This is checked every frame, so a toggle made in OnGUI reaches the music
					// object on the next Update.
					if(PlayerPrefs.GetString("MusicOn")=="True")
					MenuAudio.gameObject.SetActive(true);
					if(PlayerPrefs.GetString("MusicOn")=="False")
					MenuAudio.gameObject.SetActive(false);
					
				
					 
	 }

 public virtual void OnGUI () 
 {
			GUI.skin = mySkin;
			GUI.DrawTexture(new Rect(SH*0.3f, SH*0.02f, SW*0.7f, SH*0.316f), texTitle);
   		if(!isQuit)
		{
				 // Each toggle draws the button for the current state and writes the opposite
				 // value, saving it at once so the choice survives a restart.
				 if(PlayerPrefs.GetString("MusicOn")== "True")
				 {				
						if (GUI.Button (new Rect(SW-SW*0.18f,SH*0.6f,SW*0.13f,SH*0.15f),string.Empty,musicOnText)) 
								{
									PlayerPrefs.SetString("MusicOn","False");
									 PlayerPrefs.Save();				    
								}
				  }
				  else
				  {
						if (GUI.Button (new Rect(SW-SW*0.18f,SH*0.6f,SW*0.13f,SH*0.15f),string.Empty,musicOffText)) 
								{
									PlayerPrefs.SetString("MusicOn","True");
									 PlayerPrefs.Save();	
								}
					}
					
					 if(PlayerPrefs.GetString("SoundOn")== "True")
				 {				
						if (GUI.Button (new Rect(SW-SW*0.34f,SH*0.6f,SW*0.13f,SH*0.15f),string.Empty,texSoundOn)) 
						{
												PlayerPrefs.SetString("SoundOn","False");
												 PlayerPrefs.Save();	
										 
						}
				  }
				  else
				  {
						if (GUI.Button (new Rect(SW-SW*0.34f,SH*0.6f,SW*0.13f,SH*0.15f),string.Empty,texSoundOff))
						{
								PlayerPrefs.SetString("SoundOn","True");
								 PlayerPrefs.Save();	
								
								
						}
					}
							
			  // Load runs synchronously up to its first yield, so the activity indicator starts
			  // before LoadLevel switches to scene 1.
			  if (GUI.Button (new Rect(SW*0.355f,SH*0.45f,SW*0.29f,SH*0.15f),string.Empty,missionBtn)) 
					    {
								StartCoroutine(Load());
							    Application.LoadLevel(1);
					    }
				      
				 if (GUI.Button (new Rect(SW*0.05f,SH*0.6f,SW*0.13f,SH*0.15f),string.Empty,texApp)) 
					AdsManager.ShowMore();
				if (GUI.Button (new Rect(SW*0.21f,SH*0.6f,SW*0.13f,SH*0.15f),string.Empty,texShare)) 
					AdsManager.ShowRate();
	
								
		}
		else
		{
   				GUI.DrawTexture(new Rect(SW*0.2f, SH*0.2f, SW*0.6f, SH*0.6f), texQuitBG);
					// Quit is offered only inside the dialog; No clears isQuit, which brings back
					// the main buttons.
					if (GUI.Button (new Rect(SW*0.26f,SH*0.3f+SH*0.3f,SW*0.13f,SH*0.13f),string.Empty,texQuit)) 
							Application.Quit();
					if (GUI.Button (new Rect(SW*0.26f+SW*0.34f,SH*0.3f+SH*0.3f,SW*0.13f,SH*0.13f),string.Empty,texNo)) 
							isQuit = false;
		}
      }
				 
				 
	public virtual void LoadMyResources()
			{
					// The hover and active states share the second texture (the "1" or "-selector"
					// name), so a pressed button looks the same as a hovered one.
					missionBtn.normal.background = (Texture2D)Resources.Load("missionBtn");
					missionBtn.hover.background = (Texture2D)Resources.Load("missionBtn1");
					missionBtn.active.background = (Texture2D)Resources.Load("missionBtn1");
					
					musicOnText.normal.background = (Texture2D)Resources.Load("musicOn",typeof(Texture));
						
					musicOffText.normal.background = (Texture2D)Resources.Load("musicOff",typeof(Texture));
		
 				    texShare.normal.background =(Texture2D) Resources.Load("texShare");
					texShare.hover.background = (Texture2D)Resources.Load("texShare1");
					texShare.active.background = (Texture2D)Resources.Load("texShare1");
					
 					texApp.normal.background = (Texture2D)Resources.Load("texApp");
					texApp.hover.background = (Texture2D)Resources.Load("texApp1");
					texApp.active.background = (Texture2D)Resources.Load("texApp1");
					
					texSoundOn.normal.background = (Texture2D)Resources.Load("texSoundOn",typeof(Texture));
						
					texSoundOff.normal.background = (Texture2D)Resources.Load("texSoundOff",typeof(Texture));
		
					 texTitle =Resources.Load("texTitle",typeof(Texture))as Texture;
					 texBG	=Resources.Load("texBG",typeof(Texture))as Texture;
					 // texQuitBG is loaded from the "texQuit" resource and forms the background
					 // panel of the quit dialog.
					 texQuitBG	=Resources.Load("texQuit",typeof(Texture))as Texture;
							
					texQuit.normal.background =(Texture2D)Resources.Load("exit");
					texQuit.hover.background =(Texture2D)Resources.Load("exit-selector");
					texQuit.active.background = (Texture2D)Resources.Load("exit-selector");	
						
					texNo.normal.background = (Texture2D)Resources.Load("no");
					texNo.hover.background = (Texture2D)Resources.Load("no-selector");
					texNo.active.background = (Texture2D)Resources.Load("no-selector");	
	
			}
			
	public virtual System.Collections.IEnumerator Load()
	{
  // Shows the large handheld activity indicator while the next scene loads; WaitForSeconds(0) ends
  // the coroutine after a single yield.
  Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
  Handheld.StartActivityIndicator();
   yield return new WaitForSeconds(0);
	}
}
