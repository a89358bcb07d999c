/// <summary>
/// Plays level music by counting the musicTrigger objects this collider runs into. OnTriggerEnter
/// destroys each such trigger and advances state. While the PlayerPrefs "Level" string is
/// "Level1Real", Update calls LevelOne, which plays the clip for the new state. LevelTwo plays its
/// own clip at the same volume whenever it is called.
/// </summary>
[System.Serializable]
public class MusicManager : UnityEngine.MonoBehaviour
{
	public  UnityEngine.AudioClip   oneA                                                                           ;    
	public  UnityEngine.AudioClip   oneB                                                                           ;    
	public  UnityEngine.AudioClip   oneC                                                                           ;    
	public  UnityEngine.AudioClip   twoA                                                                           ;    
	/// <summary>
	/// Number of musicTrigger objects entered. It is 0 before any, so oneA plays as soon as
	/// Level1Real is set.
	/// </summary>
	private  System.Int32   state                                                                                  ;                    
	// The state whose clip has been started, so each clip plays once.
	private  System.Int32   playedState                                      =  -1                                         ;                    
	public   virtual   void   Start ()    
	{
	}
	public   virtual   void   Update ()    
	{
		// This runs every frame; LevelOne starts each state's clip once.
		if ( UnityEngine.PlayerPrefs.GetString ( "Level" )  ==  "Level1Real" )    
			LevelOne () ;        
		if ( UnityEngine.PlayerPrefs.GetString ( "Level" )  ==  "Level2Real" )    
		{
		}
	}
	/// <summary>
	/// Each music trigger moves state on: oneA, then oneB, then oneC, each played once.
	/// </summary>
	public   virtual   void   LevelOne ()    
	{
		// Returns until state moves on. States above 2 are recorded but play nothing.
		if ( playedState  ==  state )    
			return ;        
		playedState                                                   =  state                                      ;                    
		// PlayOneShot layers each clip over any still playing on this AudioSource rather than
		// stopping it.
		this.audio.volume                                             =  0.1f                                       ;                    
		if ( state  ==  0 )    
		{
			this.audio.PlayOneShot ( oneA ) ;        
		}
		if ( state  ==  1 )    
			this.audio.PlayOneShot ( oneB ) ;        
		if ( state  ==  2 )    
			this.audio.PlayOneShot ( oneC ) ;        
	}
	public   virtual   void   LevelTwo ()    
	{
		this.audio.volume                                             =  0.1f                                       ;                    
		this.audio.PlayOneShot ( twoA ) ;        
	}
	public   virtual   void   OnTriggerEnter ( UnityEngine.Collider collision )    
	{
		if ( collision.gameObject.name  ==  "musicTrigger" )    
		{
			// Destroying the trigger makes it count only once, even if contact repeats.
			UnityEngine.Object.Destroy ( collision.gameObject ) ;        
			state++                                                                                                     ;                    
		}
	}
}
