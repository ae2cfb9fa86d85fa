/*
 * Reports achievement progress straight to the active social platform, without id mapping, an auth
 * check or a completion callback.
 */
using UnityEngine;
using SYMETRO.Social.Archivements;

namespace SYMETRO.Social
{
    public class ArchivementUnlocker : IArchivementUnlocker
    {
        public void UnlockArchivement(string identifier, float progress = 1)
        {
            SocialPlatformFactory.Instance.ReportProgress(identifier, progress, null);
        }
    }
}
