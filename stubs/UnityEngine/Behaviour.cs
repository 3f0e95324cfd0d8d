// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				if (gameObject != null && gameObject.activeInHierarchy)
					Host.EnabledChanged(this, value);
			}
		}

		internal bool enabledSilently
		{
			set { enabledValue = value; }
		}
	}
}
