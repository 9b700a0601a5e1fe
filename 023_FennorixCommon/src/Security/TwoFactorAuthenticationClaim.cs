/*
 * Three-state two-factor status (not requested, code sent with a counter, completed) kept as a
 * compact string claim. Serialize writes one letter, plus the counter in the code-sent state.
 * Deserialize reverses this. A null or empty string gives null, and an unknown leading letter or a
 * bad counter throws MalformedTokenException.
 */
using System;

namespace Fennorix.Common.Security;

public class TwoFactorAuthenticationClaim
{
    private enum Status
    {
        NotYetRequested,
        CodeSent,
        Completed
    }

    private Status status;

    public long Counter { get; set; }

    public bool NotYetRequested =>
        status == Status.NotYetRequested;

    public bool CodeSent =>
        status == Status.CodeSent;

    public bool Completed =>
        status == Status.Completed;

    public TwoFactorAuthenticationClaim()
    {
        status = Status.NotYetRequested;
    }

    /// <summary>
    /// The counter constructor always means the code-sent state.
    /// </summary>
    public TwoFactorAuthenticationClaim(long counter) : this()
    {
        status = Status.CodeSent;
        Counter = counter;
    }

    /// <summary>
    /// False maps to NotYetRequested, not CodeSent.
    /// </summary>
    public TwoFactorAuthenticationClaim(bool completed) : this()
    {
        status = completed ? Status.Completed : Status.NotYetRequested;
    }

    /// <summary>
    /// Example: CodeSent with Counter 42 gives "r42". The other states drop the counter, so it
    /// reads back as 0.
    /// </summary>
    public string Serialize() => status switch
    {
        Status.NotYetRequested => "n",
        Status.CodeSent => $"r{Counter}",
        Status.Completed => "c",
        _ => null
    };

    public static TwoFactorAuthenticationClaim Deserialize(string value)
    {
        if (String.IsNullOrEmpty(value))
            return null;

        // Only the first character picks the state, so characters after 'n' or 'c' are ignored;
        // for example, "cx" reads as Completed.
        return value[0] switch
        {
            'n' => new()
            {
                status = Status.NotYetRequested
            },
            'r' => new()
            {
                status = Status.CodeSent,
                Counter = deserializeCounter(value)
            },
            'c' => new()
            {
                status = Status.Completed
            },
            _ => throw new MalformedTokenException()
        };
    }


    private static long deserializeCounter(string value)
    {
        // Needs at least one counter digit after the letter.
        if (value.Length < 2)
            throw new MalformedTokenException();

        // long.TryParse accepts a sign and surrounding spaces, so "r-5" gives Counter -5, while
        // "r12a" throws.
        if (long.TryParse(value.Substring(1), out long parsedValue))
            return parsedValue;

        throw new MalformedTokenException();
    }
}
