/*
 * Holds the outcome of checking an application revision before run mode: an overall state, plus
 * findings that pair a severity with a check code and optionally the screen and step concerned.
 * AddItem does not update State; the caller sets it.
 */
using System.Collections.Generic;

namespace Melrivo.DataModel
{
    public class RunConsistencyApplicationRev 
    {
        public RunConsistencyApplicationRev()
        {
            ListRunConsistencyItem = new List<RunConsistencyItem>();
        }

        public RunConsistencyApplicationRevState State    { get; set; }

        public List<RunConsistencyItem> ListRunConsistencyItem  { get; private set; }

        public void AddItem(RunConsistencyItem item)
        {
            ListRunConsistencyItem.Add(item);
        }
    }

    public class RunConsistencyItem
    {
        public RunConsistencyItem(RunConsistencyLevel level, RunConsistencyCode code)
        {
            Level = level;
            Code = code;
        }

        public RunConsistencyLevel Level { get; set; }
        public RunConsistencyCode Code { get; set; }
        public Screen Screen { get; set; }
        public Step Step { get; set; }
    }
}
