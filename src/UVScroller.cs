/*
 * Scrolls the main texture offset over time, along the second axis by default or negated along the
 * first when yOffset is set, and enables the main camera's depth texture while the shader is
 * supported.
 */
using UnityEngine;

public class UVScroller : MonoBehaviour {

	public float scrollSpeed = 0.1f;
	public bool yOffset = false;
	
	public void Update () {
		if(renderer.material.shader.isSupported)
			Camera.main.depthTextureMode = Camera.main.depthTextureMode | DepthTextureMode.Depth;
		
		float offset = Time.time * scrollSpeed;
		
		float yOffsetValue = 0;
		
		if(yOffset)
		{
		    yOffsetValue =  -1 * offset;
			offset = 0;
		}
	
		 renderer.material.SetTextureOffset ("_MainTex", new Vector2(yOffsetValue, offset));

	}
}
