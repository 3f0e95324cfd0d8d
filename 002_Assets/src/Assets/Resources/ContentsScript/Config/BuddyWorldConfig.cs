/*
 * Adds nothing to BgmConfig beyond an empty constructor, so it behaves exactly like BgmConfig.
 */
using UnityEngine;
using A;

public class BuddyWorldBgmConfig : BgmConfig
{
	public BuddyWorldBgmConfig()
	{
		
	}
}
