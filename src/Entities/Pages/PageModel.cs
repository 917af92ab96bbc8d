namespace Garretor.Dispenser.Entities.Pages
{
    /// <summary>
    /// The pager's state: the page index counts from 1.
    /// </summary>
    public class PageModel
    {
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        public long DataTotalCount { get; set; }
        /// <summary>
        /// The rows on the pages before the current one.
        /// </summary>
        public int PreviousCount => (PageIndex - 1) * PageSize;
    }
}
