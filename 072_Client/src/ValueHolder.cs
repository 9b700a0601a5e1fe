/*
 * Wraps one read-only value and gives it value semantics. Two holders are equal when they are the
 * same instance or their values match under the default comparer for T0. Hash codes use that same
 * comparer, so equal holders hash alike.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

sealed class ValueHolder<T0>
{
    [DebuggerBrowsable ( DebuggerBrowsableState.Never)]
    private readonly T0 item0;

    [DebuggerHidden]
    public ValueHolder(T0 item0)
    {
        this.item0 = item0;
    }

    public T0 GetValue()
    {
        return item0;
    }

    [DebuggerHidden]
    public override bool Equals(object obj)
    {
        ValueHolder<T0> other = obj as ValueHolder<T0>;
        // A null argument or an object of another type makes the cast yield null, so the result is
        // false.
        return ((object)this == (object)other || (other != null && EqualityComparer<T0>.Default.Equals(item0, other.item0)));
    }

    [DebuggerHidden]
    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked lets the constant multiplication and the later addition wrap instead of
            // throwing on overflow.
            var hash = 171400267 * -1521134295;
            var comparer = EqualityComparer<T0>.Default;

            return hash + comparer.GetHashCode(item0);
        }
    }

    [DebuggerHidden]
    public override string ToString()
    {
        return string.Format("({0})", new object[]
            {
                item0
            });
    }
}
