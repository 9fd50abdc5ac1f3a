/*
 * Plain data for one letter: its index, its value, an optional put index and two flags set by
 * hints.
 */
using System;

namespace FourPics
{
    public class TaskLetter
    {
        public int Index { get; set; }
        public string Value { get; set; }
        public int? PutIndex { get; set; }
        public bool RemovedByHint { get; set; }
        public bool OpenedByHint { get; set; }
    }
}
