/*
 * Describes a window wrapper exposing its native handle, activation and release.
 */
using System;

namespace WindowHandling
{
    internal interface IWindowHandle
    {
        IntPtr Handle { get; }
        void Activate(); void Release();}}
