// Stand-in for the vendor's licence service, which can't be had here. It always refuses: the
// program is not registered and its trial is over. No setting, file, key or call turns it into a
// yes.
namespace Stubs.Licence
{
    internal static class LicenceService
    {
        /// <summary>Asks whether this installation is registered; showRegistration would open the
        /// vendor's registration window, which does not exist here.</summary>
        internal static LicenceAnswer Query(bool showRegistration)
        {
            return new LicenceAnswer { IsRegistered = false, IsTrial = true, TrialDaysLeft = 0 };
        }
    }

    internal class LicenceAnswer
    {
        internal bool IsRegistered;
        internal bool IsTrial;
        internal int TrialDaysLeft;
    }
}
