using System;
using UnityEngine;

[Serializable]
public class BreathController : MonoBehaviour
{   
	//This script uses the component system to reference the Sprint and HeatManagement script in the Player Controller
	//The script also grabs a set of audio components already attached to the player itself for use in playing audio



//VARIOUS VARIABLES
   
	public Component[] audioSources;  //[0]Inhaling [1]Heavy Breathing [2]Teeth Chattering [3]Relief Breathing
	private Sprint sprintComponent;
	private HeatManagement heatManagementComponent;
	private GameObject firstPersonController;



	//DONE WITH VARIABLES

    //PHASE #1
    //INITIALIZE VALUES AND COMPONENTS
    
    public void Start () //Finding the player, the scripts, and the audio clips
    {
		firstPersonController = GameObject.FindGameObjectWithTag("Player");
		heatManagementComponent = firstPersonController.GetComponent(typeof(HeatManagement)) as HeatManagement;
		sprintComponent = firstPersonController.GetComponent(typeof(Sprint)) as Sprint;
		// The order of the AudioSource components decides their meaning and must match the index
		// list above; fewer than four throws.
		audioSources = firstPersonController.GetComponents(typeof(AudioSource));  
		
		Sprint_HeavyBreathing_Ini();
		Heat_ReliefBreath_Ini();
		Heat_TeethChattering_Ini();
	}
	

	public void Sprint_HeavyBreathing_Ini () //the basic settings for the loops
	{
		// Starts looping at zero volume, and Update raises the volume instead of restarting
		// playback.
		AudioSource source = (AudioSource)audioSources[1];
		source.loop = true;
		
		source.playOnAwake = true;
		source.Play();
		
		source.volume = 0;
	}
    
	
	public void Heat_TeethChattering_Ini () //the settings for the loops
	{
		AudioSource source = (AudioSource)audioSources[2];
		source.loop = true;
		
		source.playOnAwake = true;
		source.Play();
		
		source.volume = 0;
	}
	
	
	public void Heat_ReliefBreath_Ini () //the settings for the loops
	{
		AudioSource source = (AudioSource)audioSources[3];
		source.loop = false;
		
		source.playOnAwake = false;
		
		source.volume = 1;
	}


	//PHASE #2
	//WHILE PLAYING PHASE


	public void Sprint_HeavyBreathing () //manage heavy breathing volume
	{
		// The volume is 1 - 1.5 × stamina/maxStamina, capped at 0.45. For example, at 20% stamina
		// 1 - 0.3 = 0.7 is capped to 0.45; at 50% it is 0.25; above about 67% it goes negative.
		if(sprintComponent.stamina >= 0)
		{	float volTemp = (1-(1.5f)*(sprintComponent.stamina/sprintComponent.maxStamina));
		
			if(volTemp < 0.45f) //set a cap
			{((AudioSource)audioSources[1]).volume = volTemp;}
			else 
			{((AudioSource)audioSources[1]).volume = 0.45f;}
		}
		else
		{
			((AudioSource)audioSources[1]).volume = 0.45f;
		}
	}
	
	
	public void Heat_TeethChattering () //manage volume of teeth chattering
	{
		// Chattering plays only at or below the stable heat level, with volume 1 - 2 ×
		// heat/stable, capped at 0.45. For example, at 40% of stable it is 0.2; above half it goes
		// negative.
		if(heatManagementComponent.heatLevel <= heatManagementComponent.stableHeatLevel)
		{
			float volTemp = (1-(2)*(heatManagementComponent.heatLevel/heatManagementComponent.stableHeatLevel));
		
			if(volTemp < 0.45f) //set a cap
			{((AudioSource)audioSources[2]).volume = volTemp;}
			else 
			{((AudioSource)audioSources[2]).volume = 0.45f;}
		}
		else
		{	
			((AudioSource)audioSources[2]).volume = 0;
		}
	}
	
	
	public void Heat_ReliefBreath () //relief breath
	{
		((AudioSource)audioSources[3]).Play();
	}
	
	
	public void Heat_HeatDamage ()
	{
	}
	
	
	/// <summary>
	/// Both loops are recomputed every frame from the current stamina and heat.
	/// </summary>
	public void Update () 
	{
		//Breath Sprint manager
		Sprint_HeavyBreathing();
		
		//TeethChatter manager
		Heat_TeethChattering();
	}
}
