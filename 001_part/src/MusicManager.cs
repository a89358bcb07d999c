/// <summary>
/// Plays music for the level whose name is stored in PlayerPrefs under "Level".
/// </summary>
[System.Serializable]
public class MusicManager : UnityEngine.MonoBehaviour
{
	public  UnityEngine.AudioClip   oneA                                                                           ;    
	public  UnityEngine.AudioClip   oneB                                                                           ;    
	public  UnityEngine.AudioClip   oneC                                                                           ;    
	public  UnityEngine.AudioClip   twoA                                                                           ;    
	private  System.Int32   state                                                                                  ;                    
	public   virtual   void   Start ()    
	{
	}
	public   virtual   void   Update ()    
	{
		// This runs every frame, so LevelOne starts a new one-shot of oneA on every frame the
		// level is "Level1Real".
		if ( UnityEngine.PlayerPrefs.GetString ( "Level" )  ==  "Level1Real" )    
			LevelOne () ;        
		if ( UnityEngine.PlayerPrefs.GetString ( "Level" )  ==  "Level2Real" )    
		{
		}
	}
	/// <summary>
	/// state is never assigned in this class, so it stays 0 and oneB and oneC do not play from
	/// here.
	/// </summary>
	public   virtual   void   LevelOne ()    
	{
		this.audio.volume                                             =  0.1f                                       ;                    
		this.audio.PlayOneShot ( oneA ) ;        
		if ( state  ==  0 )    
		{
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
			UnityEngine.Object.Destroy ( collision.gameObject ) ;        
	}
}
