/*
 * A lazily created singleton that reports trial status. The flag comes from FetchTrialInfo once,
 * in the constructor, and that method returns true, so IsTrial returns true.
 */
using System;

namespace SovietChallengeJavelin1980.Managers
{
    class TrialManager
    {
        protected static TrialManager manager;

        protected Boolean FetchTrialInfo()
        {
            return true;
        }

        protected bool isTrial = true;

        protected TrialManager()
        {
            isTrial = FetchTrialInfo();
        }

        public bool IsTrial()
        {
            return isTrial;
        }

        public static TrialManager GetInstance()
        {
            if (manager == null)
            {
                manager = new TrialManager();
            }
            return manager;
        }
    }
}
