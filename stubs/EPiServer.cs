/*
 * In-memory stand-in for the EPiServer CMS host.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EPiServer.Core;
using EPiServer.DataAccess;
using EPiServer.Security;

namespace EPiServer
{
    public interface IContentRepository
    {
        T Get<T>(ContentReference link);
        bool TryGet<T>(ContentReference link, out T content);
        IEnumerable<ContentReference> GetDescendents(ContentReference link);
        void Save(PageData page, SaveAction action, AccessLevel access);
    }

    public class InMemoryContentRepository : IContentRepository
    {
        private readonly List<(ContentReference Link, ContentReference Parent)> _tree = new();
        private readonly List<object> _content = new();

        public ContentReference Add(ContentReference parent, object content)
        {
            var link = new ContentReference(_tree.Count + 1);
            _tree.Add((link, parent));
            _content.Add(content);
            (content as PageData)?.ContentLink = link;
            return link;
        }

        public T Get<T>(ContentReference link) => (T)_content[link.ID - 1];

        public bool TryGet<T>(ContentReference link, out T content) =>
            (content = _content[link.ID - 1] is T found ? found : default) != null;

        public IEnumerable<ContentReference> GetDescendents(ContentReference link) =>
            _tree.Where(n => n.Parent == link).SelectMany(n => GetDescendents(n.Link).Prepend(n.Link));

        /// <summary>
        /// This stub only puts the page back in its slot and ignores the action and access
        /// arguments, unlike EPiServer, whose Save publishes a new version and returns its
        /// reference.
        /// </summary>
        public void Save(PageData page, SaveAction action, AccessLevel access) => _content[page.ContentLink.ID - 1] = page;
    }
}

namespace EPiServer.Core
{
    public record ContentReference(int ID)
    {
        public static ContentReference StartPage { get; set; }
    }

    public class PageData
    {
        public ContentReference ContentLink { get; set; }
        public string Name { get; set; }

        public PageData CreateWritableClone() => (PageData)MemberwiseClone();
    }
}

namespace EPiServer.DataAccess
{
    public enum SaveAction
    {
        Publish
    }
}

namespace EPiServer.Security
{
    public enum AccessLevel
    {
        NoAccess
    }
}

namespace EPiServer.BaseLibrary.Scheduling
{
    public abstract class JobBase
    {
        public bool IsStoppable { get; set; }
        public abstract string Execute();
        public virtual void Stop()
        {
        }

        /// <summary>
        /// Status text goes to the console in this stub rather than to the scheduler's job status.
        /// </summary>
        protected void OnStatusChanged(string status) => Console.WriteLine(status);
    }
}

namespace EPiServer.PlugIn
{
    public class ScheduledPlugInAttribute : Attribute
    {
        public string DisplayName, Description;
        public int SortIndex;
    }
}

namespace EPiServer.ServiceLocation
{
    public class ServiceLocator
    {
        private readonly Dictionary<Type, object> _instances = new();

        public static ServiceLocator Current { get; } = new();

        public void Register<T>(T instance) => _instances[typeof(T)] = instance;

        public T GetInstance<T>() => (T)_instances[typeof(T)];
    }
}
