// Stand-in for the regions of Prism's Composite Application Library: named places that hold the
// views (here: view models) shown in them. Regions are made on first use, since no shell window
// declares them in this host; a view declares one with the RegionName attached property.
using System.Collections.Generic;
using System.Windows;

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion
    {
        IList<object> Views { get; }

        void Add(object view);

        void Remove(object view);
    }

    public interface IRegionManager
    {
        IRegion this[string regionName] { get; }

        IRegionManager CreateRegionManager();
    }

    public class Region : IRegion
    {
        public IList<object> Views { get; } = new List<object>();

        public void Add(object view)
        {
            if (!Views.Contains(view)) Views.Add(view);
        }

        public void Remove(object view)
        {
            Views.Remove(view);
        }
    }

    public class RegionManager : IRegionManager
    {
        /// <summary>Names the region a content control of a view hosts.</summary>
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null));

        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public IRegion this[string regionName]
        {
            get
            {
                lock (regions)
                {
                    if (!regions.TryGetValue(regionName, out var region))
                    {
                        region = new Region();
                        regions.Add(regionName, region);
                    }

                    return region;
                }
            }
        }

        public IRegionManager CreateRegionManager()
        {
            return new RegionManager();
        }
    }
}
