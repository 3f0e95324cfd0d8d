/*
 * While enabled, fades out the world music through WorldBgmConfig.G and plays its own source if
 * BGM is on; on disable, H fades the world music back in.
 */
using UnityEngine;
using A;

public class InstanceBgmConfig : MonoBehaviour
{
	public InstanceBgmConfig()
	{
		
	}

	void OnEnable()
	{
		WorldBgmConfig.G();
		
		if (SO.gbf())
		{
			AudioSource source = gameObject.GetComponent<AudioSource>();
			source.Play();
		}
	}
	
	void OnDisable()
	{
		WorldBgmConfig.H();
	}
}
