/*
 * Page types implementing this contract are the only ones the job updates.
 */
namespace DisableIndexingJob.Models.Interfaces
{
    public interface ISearchDisabled
    {
        bool DisableIndexing { get; set; }
    }
}
