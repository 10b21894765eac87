#:project ../src
/*
 * Does the scheduler's part: registers a content tree and runs the job.
 */
using EPiServer;
using EPiServer.Core;
using EPiServer.ServiceLocation;

using DisableIndexingJob.Business.ScheduledJobs;
using DisableIndexingJob.Models.Pages;

var repo = new InMemoryContentRepository();
ContentReference.StartPage = repo.Add(null, new StandardPage { Name = "Start" });
foreach (var name in args)
{
    repo.Add(ContentReference.StartPage, new StandardPage { Name = name });
}
ServiceLocator.Current.Register<IContentRepository>(repo);
Console.WriteLine(new DisableIndexingScheduledJob().Execute());
