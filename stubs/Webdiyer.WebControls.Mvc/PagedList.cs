// Stand-in for MvcPager (Webdiyer.WebControls.Mvc), which no package registry serves here: the
// paged list the controllers build with ToPagedList, counted and paged in the query itself.
using System.Collections.Generic;
using System.Linq;

namespace Webdiyer.WebControls.Mvc
{
    public interface IPagedList
    {
        int CurrentPageIndex { get; }

        int TotalPageCount { get; }

        int TotalItemCount { get; }
    }

    public class PagedList<T> : List<T>, IPagedList
    {
        public PagedList(IQueryable<T> allItems, int pageIndex, int pageSize)
        {
            TotalItemCount = allItems.Count();
            TotalPageCount = (TotalItemCount + pageSize - 1) / pageSize;
            CurrentPageIndex = pageIndex;
            AddRange(allItems.Skip((pageIndex - 1) * pageSize).Take(pageSize));
        }

        public int CurrentPageIndex { get; private set; }

        public int TotalPageCount { get; private set; }

        public int TotalItemCount { get; private set; }
    }

    public static class PagerExtensions
    {
        /// <summary>Page index counts from 1.</summary>
        public static PagedList<T> ToPagedList<T>(this IQueryable<T> allItems, int pageIndex, int pageSize)
        {
            return new PagedList<T>(allItems, pageIndex, pageSize);
        }
    }
}
