/*
 * Loads the start page and then each page below it, and for every page that implements the search
 * flag contract with the flag off, publishes a writable copy with the flag set. The start page is
 * handled before any stop check. After each descendant, the job checks a flag set by Stop. A
 * shared counter tallies published pages for the closing message.
 */
using EPiServer;
using EPiServer.DataAccess;
using EPiServer.BaseLibrary.Scheduling;
using EPiServer.Core;
using EPiServer.PlugIn;
using EPiServer.ServiceLocation;
using EPiServer.Security;

using DisableIndexingJob.Models.Interfaces;

namespace DisableIndexingJob.Business.ScheduledJobs
{
    [ScheduledPlugIn(
        DisplayName = "Disable Indexing Job",
        Description = "Disables indexing of all site pages",
        SortIndex = 100)]
    public class DisableIndexingScheduledJob : JobBase
    {
        /// <summary>
        /// Set by Stop while Execute runs, so the page in progress is finished before the job
        /// returns.
        /// </summary>
        private bool _stopSignaled;

        private int _counter;

        public DisableIndexingScheduledJob()
        {
            IsStoppable = true;
        }

        public override void Stop()
        {
            _stopSignaled = true;
        }

        public override string Execute()
        {
            OnStatusChanged(string.Format("Starting execution of {0}", this.GetType()));

            var repo = ServiceLocator.Current.GetInstance<IContentRepository>();

            var rootPage = repo.Get<PageData>(ContentReference.StartPage);

            DisableIndexing(repo, rootPage);

            var pages = repo.GetDescendents(ContentReference.StartPage);

            foreach (var item in pages)
            {

                PageData page = null;

                // References that do not load as PageData are skipped.
                if (repo.TryGet(item, out page) && page != null)
                {
                    DisableIndexing(repo, page);
                }

                if (_stopSignaled)
                {
                    return "Stop of job was called";
                }
            }

            return string.Format("Updated {0} pages", _counter);
        }

        private void DisableIndexing(IContentRepository repo, PageData page)
        {
            if (page is ISearchDisabled && !(page as ISearchDisabled).DisableIndexing)
            {
                // Loaded pages are read-only, so the flag is changed on a writable clone.
                var writable = page.CreateWritableClone();
                (writable as ISearchDisabled).DisableIndexing = true;
                repo.Save(writable, SaveAction.Publish, AccessLevel.NoAccess);
                OnStatusChanged("Updated " + page.Name);
                _counter++;
            }
        }
    }
}
