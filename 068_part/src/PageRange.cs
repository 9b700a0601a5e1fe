using System;

public sealed class PageRange
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="first">Index of the first element displayed.</param>
    /// <param name="last">Index of the last element displayed.</param>
    public PageRange(int first, int last)
    {
        // Equal bounds are allowed and make a one-element range. With pageSize 0, ForPage gives
        // last = first - 1, which throws here.
        if (last < first) throw new ArgumentException();

        this.first = first;
        this.last = last;
    }

    /// <summary>
    /// Index of the first element displayed.
    /// </summary>
    /// <returns>The index of the first element.</returns>
    public int GetStart()
    {
        return first;
    }

    /// <summary>
    /// Index of the last element displayed.
    /// </summary>
    /// <returns>The index of the last element.</returns>
    public int GetEnd()
    {
        return last;
    }

    public static PageRange ForPage(int page, int pageSize)
    {
        // Pages are 1-based. For example page 3 with pageSize 10 gives first 20 and last 29.
        int first = page * pageSize - pageSize;
        int last = first + pageSize - 1;
        return new PageRange(first, last);
    }

    public bool Contains(PageRange p)
    {
        // True when p lies entirely inside this range, bounds included.
        return this.GetStart() <= p.GetStart() && this.GetEnd() >= p.GetEnd();
    }

    public void FindDivisorPair(out int page, out int pageSize)
    {
        // For example, range 0..9 takes this branch and gives page 1 and pageSize 10.
        if (this.GetEnd() - this.GetStart() > this.GetStart() - 1)
        {
            page = 1;
            pageSize = this.GetEnd() + 1;
            return;
        }
        else
        {
            page = 2;
            pageSize = this.GetStart();
            for (int i = 1; i < 2 * this.GetStart() + this.GetEnd(); i++)
            {
                // Tries sizes starting at the range length and returns the first one that divides
                // the start index exactly. For example 20..29 gives pageSize 10 and page 3.
                if (this.GetStart() % (this.GetEnd() - this.GetStart() + i) == 0)
                {
                    page = this.GetStart() / (this.GetEnd() - this.GetStart() + i) + 1;
                    pageSize = this.GetEnd() - this.GetStart() + i;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Index of the first element displayed.
    /// </summary>
    private int first;

    /// <summary>
    /// Index of the last element displayed.
    /// </summary>
    private int last;
}
