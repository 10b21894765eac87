/*
 * A site page type whose search flag the job turns on.
 */
using EPiServer.Core;

using DisableIndexingJob.Models.Interfaces;

namespace DisableIndexingJob.Models.Pages
{
    public class StandardPage : PageData, ISearchDisabled
    {
        public bool DisableIndexing { get; set; }
    }
}
