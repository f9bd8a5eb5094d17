/*
 * Event data that carries one RegenMode value; the constructor stores it through SetPayload, and
 * GetPayload returns whatever was last set.
 */
namespace App.Events;

using System;
using System.Runtime.CompilerServices;

internal class ValueChangedEventArgs : EventArgs
{
    /// <summary>
    /// Mutable after construction, because SetPayload is public.
    /// </summary>
    private RegenMode payload;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RegenMode GetPayload()
    {
        return payload;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPayload(RegenMode e)
    {
        payload = e;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ValueChangedEventArgs(RegenMode e)
    {
        SetPayload(e);
    }
}
