/*
 * Serializable pair of StartApp account and application IDs, shown read-only in the Odin
 * inspector.
 */
using Sirenix.OdinInspector;
using System;

namespace BrireLio.EasyMonetizer
{
    [Serializable]
    public class StartAppIDs
    {
        [LabelWidth(165)][ReadOnly]public string AccountID;
        [LabelWidth(165)][ReadOnly]public string ApplicationID;
        /// <summary>
        /// Stores both arguments as given, with no null or empty check.
        /// </summary>
        public StartAppIDs(string accountID, string applicationID)
        {
            AccountID = accountID;
            ApplicationID = applicationID;
        }
    }
}
