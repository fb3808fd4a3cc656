/*
 * Declares an internal interface whose single method, incentivizeUsers, takes and returns nothing.
 */
namespace SelteMex
{
	#region Interfaces

	interface IuserInIcentivizedCallback
	{
		void incentivizeUsers();
	}
#endregion
}
