/*
 * Supplies the built-in versioned unlock lists: one Version 1 entry with an empty Dwarf block-ID
 * list, which UserData.UpdataLockedBlocks merges into the saved file.
 */
using System;
using System.Collections.Generic;
using Assets.Script.Common;
using Assets.Script.Data.Model;

namespace Assets.Script.Data.PlayerTemplate
{
    public class LockedBlockTemplate
    {
        public List<LockedBlockTemplateModel> GetLockBlocks()
        {
            var result = new List<LockedBlockTemplateModel>();
            var one = new LockedBlockTemplateModel();
            one.Version = 1;
            one.DwarfBlocksId = new List<string>();
            result.Add(one);
            return result;
        }
    }
}
