namespace QUALERIO.Function
{
    /// <summary>What the licence service answered; the field names follow the service's.</summary>
    public class RegistrationInfo
    {
        public bool pbIsRegistered;

        public bool pbIsTrial;

        public int pnTrialDaysLeft;

        /// <summary>Registered, or a trial with days left.</summary>
        public bool MayRun
        {
            get { return pbIsRegistered || (pbIsTrial && pnTrialDaysLeft > 0); }
        }
    }
}
