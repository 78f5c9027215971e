using PELRITRO.Activation.Config;

namespace PELRITRO.UIControls.Help
{
	public class QuickStartDialog
	{
		/// <summary>
		/// Stores under the main key whether the quick start dialog is shown at startup.
		/// </summary>
		public static void SetShowQuickStartAtStartup(bool show)
		{
			ActivatorConfig.SetValue("showquickstartatstartup", show.ToString());
		}
	}
}
