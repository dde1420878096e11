using System;
using System.Collections.Generic;

namespace Assets.Script.Data.Model
{
    public class LockedBlockTemplateModel
    {
        /// <summary>
        /// DwarfBlocksId has no initializer, so it is null until assigned.
        /// </summary>
        public int Version { get; set; }

        public List<string> DwarfBlocksId { get; set; } 
    }
}
