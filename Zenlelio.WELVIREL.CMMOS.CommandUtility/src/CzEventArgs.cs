/*
 * Defines the enums of dialog interaction: button click outcomes, dialog results, button sets,
 * icons, and callback progress from Pending through Executing to Completed. None of them has
 * explicit values, so each member is numbered by declaration order and reordering changes the
 * numbers.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	#region Delegate declarations
	public enum GetButtonClickResult
	{
		OKButton,
		CancelButton,
		AutoCanceled,
		MountOrUnmount,
		Probing
	}

	public enum CZDialogResult
	{
		OK,               
		Cancel,         
		No,               
		Yes,              
		None,                  
		Retry,            
 		Close,            
		Custome,          
		InitialUnknown,				
		DialogIsOpened,
		Probing,
		Simulation,
		Reconnect
	}


	public enum GetButtonClickButtons
	{
		OKOnly,
		CancelOnly,
		OKAndCancel
	}

	public enum CZGUIIcons
	{
		None,
		Error,
		Warning,
		Information,
		Custom
	}

	public enum DialogCallbackState
	{
		Pending,
		Executing,
		Completed
	}



	#endregion delegate declarations

}
