using System.Windows.Forms;



namespace WrenchDrive
{
	/// <summary>
	/// Summary description for frmWrenchDriveWizard.
	/// </summary>
	public partial class frmWrenchDriveWizard : System.Windows.Forms.Form
	{	
		#region enums
		/// <summary>
		///Transaction states
		/// </summary> 
		private enum Transaction:int
		{
			/// <summary>
			/// Rollback is passed from FormClosing when Finish has not saved the configuration.
			/// </summary>
			Start = 1,
			Rollback = 2,
			Commit = 3,
		}

		/// <summary>
		/// Direction of movement
		/// </summary> 
		private enum MovementDirection:int
		{
			Up=1,
			Down=2
		}

		/// <summary>
		/// Folder configuration method
		/// </summary> 
		private enum Value:int
		{
			/// <summary>
			/// Starts at zero, unlike the other enums here.
			/// </summary>
			DefineByLogic = 0,
			DefineByLOV = 1
		}
		#endregion
	}
}
