using PELRITRO.Activation.Config;

namespace PELRITRO.UIControls.PhotoAcquisition
{
	public class SearchDiskDialog
	{
		/// <summary>
		/// Stores under the main key whether the search disk dialog is shown.
		/// </summary>
		public static void SetDisplayDialog(bool display)
		{
			ActivatorConfig.SetValue("displaysearchdiskdialog", display.ToString());
		}
	}
}
