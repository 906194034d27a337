/*
 * Defines combinable flags that choose which kinds of port to open.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace sec.vm
{
    /// <summary>
    /// Any is Real | Virtual, since 1 | 2 = 3.
    /// </summary>
    [Flags]
    public enum PortOpenMode { None = 0, Real = 1, Virtual = 2, Any=3 }
}
