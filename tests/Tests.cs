/*
 * Each test starts from a new in-memory tree with one start page, registered through the static
 * service locator. It then runs DisableIndexingScheduledJob and checks the returned message and
 * the pages' flags.
 */
#:package xunit.v3@3.2.2
#:project ../src
/*
 * Runs and stops the job.
 */
using EPiServer;
using EPiServer.Core;
using EPiServer.ServiceLocation;
using Xunit;

using DisableIndexingJob.Business.ScheduledJobs;
using DisableIndexingJob.Models.Pages;

public class JobTests
{
    private readonly InMemoryContentRepository _repo = new();

    public JobTests()
    {
        ContentReference.StartPage = _repo.Add(null, new StandardPage());
        ServiceLocator.Current.Register<IContentRepository>(_repo);
    }

    [Fact]
    public void RunPublishesPagesWithTheFlagOff()
    {
        // Of the four descendants, only two are StandardPage, so expecting "Updated 2 pages"
        // requires the plain PageData and the string to be skipped.
        var off = _repo.Add(ContentReference.StartPage, new StandardPage());
        _repo.Add(off, new StandardPage { DisableIndexing = true });
        _repo.Add(off, new PageData());
        _repo.Add(off, "not a page");

        Assert.Equal("Updated 2 pages", new DisableIndexingScheduledJob().Execute());
        Assert.True(_repo.Get<StandardPage>(off).DisableIndexing);
    }

    [Fact]
    public void StopEndsTheRunAfterThePageInProgress()
    {
        _repo.Add(ContentReference.StartPage, new StandardPage());
        var second = _repo.Add(ContentReference.StartPage, new StandardPage());
        var job = new DisableIndexingScheduledJob();

        // Stop comes before Execute, so the run must return the stop message and leave the second
        // child's flag off.
        job.Stop();

        Assert.Equal("Stop of job was called", job.Execute());
        Assert.False(_repo.Get<StandardPage>(second).DisableIndexing);
    }
}
