/*
 * Hands out integer handles, each tied to a stopwatch started by Add, and reports the time elapsed
 * for a handle. The shared Instance owns the dictionary, and locking on it serialises Add and
 * Elapse across threads. Handles are never removed; an unknown handle makes Elapse throw
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Utilities.Time
{
    /// <summary>
    /// 计时器：Add 开始一次计时并返回句柄，Elapse 取该句柄开始以来的时间
    /// </summary>
    public class Timer
    {
        private static Timer instance = new Timer();

        public static Timer Instance { get { return instance; } }

        private Dictionary<int, Stopwatch> stopwatches = new Dictionary<int, Stopwatch>();
        private int next_handle = 0;

        public int Add()
        {
            lock (stopwatches)
            {
                int handle = next_handle++;
                stopwatches.Add(handle, Stopwatch.StartNew());
                return handle;
            }
        }

        public TimeSpan Elapse(int handle)
        {
            lock (stopwatches)
            {
                return stopwatches[handle].Elapsed;
            }
        }
    }
}
