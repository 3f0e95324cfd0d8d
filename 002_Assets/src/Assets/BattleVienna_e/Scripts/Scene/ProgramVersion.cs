using System;
using UnityEngine;

/// <summary>
/// The build's version asset, Resources/ver: model.B is the version name shown on the loading screen
/// and sent to the server. In Unity an asset object (a ScriptableObject); here a plain engine object
/// until the engine stand-in serves such assets from Resources.
/// </summary>
public sealed class ProgramVersion : UnityEngine.Object
{
	[Serializable]
	public sealed class Model
	{
		// version name, e.g. "1.0.0"
		public string B = string.Empty;
	}

	public Model model = new Model();
}
