/*
 * Finds block prefabs in Resources by ID and runs grid queries over lists of BaseBlock, using each
 * block's BattlePos coordinates. Throughout, a "nature" block is one whose MainType is Attack,
 * Coin, Defense or Potion, and an unlocked block is one whose LockFrom equals string.Empty. The
 * random pickers shuffle their candidates by sorting on fresh Guids and return null when nothing
 * qualifies. The file also holds small vector helpers: a signed angle, spline control points, and
 * interpolation along a segment.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Assets.Script.Common;

namespace Assets.Script.Common
{
public static class BlockHelper
{
    /// <summary>
    /// The ID must contain exactly one '-', otherwise the method returns null. The first token
    /// picks the Resources folder, and for prefixes 2 to 5 the player class is formatted into the
    /// folder name. For example, "2-7" loads from the formatted AttackBlockDir plus "/2-7". With an
    /// unknown prefix, Type stays empty and the path becomes "/" plus the ID.
    /// </summary>
    public static UnityEngine.Object GetBlockPrefabByID(string id,PlayerClass playerClass)
    {
        string[] Token = id.Split('-');
        string Type = string.Empty;
        if (Token.Length != 2)
            return null;

        switch (Token[0])
        {
            case "1":
                Type = Global.PlayerBlockDir;
                break;

            case "2":
                Type = string.Format(Global.AttackBlockDir,playerClass.ToString());
                break;

            case "3":
                Type = string.Format(Global.DefenseBlockDir, playerClass.ToString());
                break;

            case "4":
                Type = string.Format(Global.PotionBlockDir, playerClass.ToString());
                break;

            case "5":
                Type = string.Format(Global.CoinBlockDir, playerClass.ToString());
                break;
        }
           
        UnityEngine.Object block = Resources.Load(Type + "/" + id);
        return block;
    }

    /// <summary>
    /// Linear scan that returns the first entry whose BaseBlock.ID matches, or null. Every entry
    /// must be a GameObject carrying a BaseBlock, otherwise the lookup throws.
    /// </summary>
    public static UnityEngine.Object SearchBlockPrefabByID( List<UnityEngine.Object> list,string id)
    {
        for (int i = 0; i < list.Count; ++i)
        {
           BaseBlock b=(list[i] as GameObject).GetComponent<BaseBlock>();

            if(b.ID==id)
            {
                return list[i];
            }
        }

        return null;
    }

    public static UnityEngine.Object GetBuffByID(string id)
    {
        UnityEngine.Object block = Resources.Load(Global.BuffDir + "/" + id);
        return block;
    }

    #region Search Nearby

    /// <summary>
    /// Uses a square (Chebyshev) neighbourhood. With distance 1 around (2,2), it covers x and y
    /// from 1 to 3, the center block included if its type matches.
    /// </summary>
    public static List<BaseBlock> SearchNearby(List<BaseBlock> blocklist, Vector2 center, int distance,BlockType type)
    {
        List<BaseBlock> list = blocklist.FindAll(t => Mathf.Abs(t.BattlePos.x - center.x) <= distance && t.MainType==type && Mathf.Abs(t.BattlePos.y - center.y) <= distance);
        return list;
    }

    /// <summary>
    /// Returns a deferred LINQ query, so it is evaluated on each enumeration and reflects the
    /// list's contents at that moment. The block at (x,y) itself is included when it is a nature
    /// block. With includeLocked false, a block whose LockFrom is null is excluded as well.
    /// </summary>
    public static IEnumerable<BaseBlock> SearchNearbyNature(this List<BaseBlock> blocklist, float x , float y ,bool includeLocked = false,int range=1)
    {
        if (includeLocked == false)
        {

            var choice = from t in blocklist
                             where (Mathf.Abs(t.BattlePos.x - x) <= range) && (Mathf.Abs(t.BattlePos.y - y) <= range) &&
                                   ((t.MainType==BlockType.Attack || t.MainType==BlockType.Coin || t.MainType==BlockType.Defense|| t.MainType==BlockType.Potion)) &&(t.LockFrom==string.Empty)
                             select t;

            return choice;


        }
        else
        {
            var cc = from t in blocklist
                         where (Mathf.Abs(t.BattlePos.x - x) <= range) && (Mathf.Abs(t.BattlePos.y - y) <= range) &&
                               (t.MainType==BlockType.Attack || t.MainType==BlockType.Coin || t.MainType==BlockType.Defense|| t.MainType==BlockType.Potion) 
                         select t;

            return cc;


        }
    }

    public static bool IsNature(this BaseBlock block)
    {
        if (block == null)
            return false;

        if ((block.MainType == BlockType.Attack || block.MainType == BlockType.Coin || block.MainType==BlockType.Defense || block.MainType==BlockType.Potion))
            return true;
        return false;
    }

    /// <summary>
    /// Returns true only for Enemy or None blocks.
    /// </summary>
    public static bool IsPlayable(BaseBlock block)
    {
        if (block == null)
            return false;

        if(block.MainType==BlockType.Enemy ||block.MainType==BlockType.None)
            return true;
        return false;
    }

    /// <summary>
    /// Matches Attack, Defense and Potion, but not Coin.
    /// </summary>
    public static bool IsChompersEat(BaseBlock block)
    {
        if (block == null)
            return false;

        if (block.MainType == BlockType.Attack || block.MainType == BlockType.Defense || block.MainType == BlockType.Potion)
            return true;
        return false;
    }

    #endregion Search Nearby

    /// <summary>
    /// Gives the signed angle in degrees, in (-180, 180], from v1 to v2 about the axis n. For
    /// example, v1 right, v2 up and n (0,0,1) give Atan2(1, 0), which is 90.
    /// </summary>
    public static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
    {
        return Mathf.Atan2(
            Vector3.Dot(n, Vector3.Cross(v1, v2)), Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
    }


    /// <summary>
    /// The endpoints are repeated so that they serve as the end control points and the curve runs
    /// through origin and target. The middle control point is the midpoint scaled per axis about
    /// the world origin, not offset from the midpoint. Origin (0,0) and target (4,2) with dirctx
    /// 1.5 and dircty 1 give (3,1). z is always 0.
    /// </summary>
    public static Vector3[] GetSpline(Vector3 origin,Vector3 target,float dirctx,float dircty )
    {
        Vector3 middle = new Vector3((origin.x + target.x) / 2, (origin.y + target.y) / 2, 0);
        Vector3 adjust = new Vector3(middle.x * dirctx, middle.y * dircty, 0);
        Vector3[] path = new [] { origin,origin,adjust,target, target};
       
        return path;
    }

    /// <summary>
    /// Reduces each axis of the offset from origin to target to -1, 0 or 1, and returns the block
    /// one step back from target toward origin. For example, origin (0,0) and target (3,2) give
    /// (2,1). Equal positions give target's own cell. Returns null if no block sits there.
    /// </summary>
    public static BaseBlock SearchDirectionNearby(List<BaseBlock> blocklist,BaseBlock origin,BaseBlock target)
    {
        float x = target.BattlePos.x - origin.BattlePos.x;
        float y = target.BattlePos.y - origin.BattlePos.y;
        if (x < 0)
            x = -1;
        if (x > 0)
            x = 1;
        if (y < 0)
            y = -1;
        if (y > 0)
            y = 1;

        {
            Vector2 destination = new Vector2(target.BattlePos.x - x, target.BattlePos.y - y);

            BaseBlock block = blocklist.Find(t => t.BattlePos == destination);
            return block;
        }
    }

    /// <summary>
    /// A percent of 0.5 gives the midpoint, and values outside 0 to 1 extrapolate. When start
    /// equals end, the normalized direction is zero and start is returned.
    /// </summary>
    public static Vector3 GetBetweenPointByPercent(Vector3 start, Vector3 end, float percent)
    {
        Vector3 directionNormal = (end - start).normalized;
        float distance = Vector3.Distance(start, end);
        return directionNormal * (distance * percent) + start;

    }
    /// <summary>
    /// Measures the distance from start along the direction to end without clamping, so it can
    /// overshoot end.
    /// </summary>
    public static Vector3 GetBetweenPointByDistance(Vector3 start, Vector3 end, float distance)
    {
        Vector3 directionNormal = (end - start).normalized;
        return directionNormal * (distance) + start;
    }

    public static bool IsNearbyWithCenter(this Vector2 OriginPos, Vector2 CenterPos, int Range)
    {
        if (Mathf.Abs(OriginPos.x - CenterPos.x) <= Range && Mathf.Abs(OriginPos.y - CenterPos.y) <= Range)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// The far test uses Manhattan distance of at least range*2. With range 2, a block at (3,1)
    /// from a target at (0,0) qualifies, since 3+1 is 4, but (2,1) does not.
    /// </summary>
    public static BaseBlock GetRandomNatureFarFromTarget(List<BaseBlock> blocklist,BaseBlock target, int range, bool includeLocked = false)
    {
        if (includeLocked == true)
        {
            var list = from t in blocklist
                           where (Mathf.Abs(t.BattlePosX - target.BattlePosX) + Mathf.Abs(t.BattlePosY - target.BattlePosY) >= range * 2) && (t.MainType == BlockType.Attack || t.MainType == BlockType.Coin || t.MainType == BlockType.Defense || t.MainType == BlockType.Potion)
                           select t;

            if (list == null || list.Count() == 0)
                return null;

            return list.OrderBy(x => Guid.NewGuid()).First();
        }
        else
        {
            var list = from t in blocklist
                       where (Mathf.Abs(t.BattlePosX - target.BattlePosX) + Mathf.Abs(t.BattlePosY - target.BattlePosY) >= range*2) && (t.MainType == BlockType.Attack || t.MainType == BlockType.Coin || t.MainType == BlockType.Defense || t.MainType == BlockType.Potion) && (t.LockFrom == string.Empty)
                       select t;

            if (list == null || list.Count() == 0)
                return null;

            return list.OrderBy(x => Guid.NewGuid()).First();
        }
    }

    public static BaseBlock GetRandomNature(List<BaseBlock> blocklist, bool includeLocked = false)
    {
        if (includeLocked == true)
        {

            var list = from t in blocklist
                       where (t.MainType == BlockType.Attack || t.MainType == BlockType.Coin || t.MainType == BlockType.Defense || t.MainType == BlockType.Potion)
                       select t;

            if (list == null || list.Count() == 0)
                return null;

            return list.OrderBy(x => Guid.NewGuid()).First();

        }
        else
        {
            var list = from t in blocklist
                       where  (t.MainType == BlockType.Attack || t.MainType == BlockType.Coin || t.MainType == BlockType.Defense || t.MainType == BlockType.Potion) && (t.LockFrom == string.Empty)
                       select t;

            if (list == null || list.Count() == 0)
                return null;

            return list.OrderBy(x => Guid.NewGuid()).First();

        }
    }

    /// <summary>
    /// Returns null rather than an empty list when nothing qualifies, and fewer than num blocks
    /// when the pool is smaller.
    /// </summary>
    public static List<BaseBlock> GetRandomNature(List<BaseBlock> blocklist,int num, bool includeLocked = false)
    {
        if (includeLocked == true)
        {

            var list = from t in blocklist
                where (t.MainType == BlockType.Attack || t.MainType == BlockType.Coin || t.MainType == BlockType.Defense || t.MainType == BlockType.Potion)
                          select t;

            if (list == null || list.Count() == 0)
                return null;

            return list.OrderBy(x => Guid.NewGuid()).Take(num).ToList();

        }
        else
        {
            var list = from t in blocklist
                   where(t.MainType == BlockType.Attack || t.MainType == BlockType.Coin || t.MainType == BlockType.Defense || t.MainType == BlockType.Potion) && (t.LockFrom == string.Empty)
                          select t;

            if (list == null || list.Count() == 0)
                return null;

            return list.OrderBy(x => Guid.NewGuid()).Take(num).ToList();

        }
    }

    /// <summary>
    /// Searches outward from the grid's center. With BattleXNum 6, xcenter is 2.5, and distance 1
    /// accepts x 2 and 3. Each pass uses a strict "&lt;", so distances 1 to 3 are tried in order
    /// and null is returned if no unlocked nature block lies within that range. Locked blocks are
    /// always excluded here.
    /// </summary>
    public static BaseBlock GetCenterNature(List<BaseBlock> blocklist)
    {
        float xcenter=(Global.BattleXNum - 1 )/ 2f;
        float ycenter=(Global.BattleYNum - 1) / 2f;
        BaseBlock block = null;

        for (int distance = 1; distance < 4; distance++)
        {
            var list = from t in blocklist
                where (Mathf.Abs(t.BattlePos.x - xcenter) < distance) && (Mathf.Abs(t.BattlePos.y - ycenter) <distance) && (t.MainType == BlockType.Attack || t.MainType == BlockType.Coin || t.MainType == BlockType.Defense || t.MainType == BlockType.Potion) && (t.LockFrom == string.Empty)
                       select t;

            if (list.Count() > 0)
            {
                block = list.OrderBy(x => Guid.NewGuid()).First();
                break;

            }
        }
        return block;
    }

    /// <summary>
    /// Picks at random among the unlocked nature blocks whose BattlePosY equals yPos, or returns
    /// null.
    /// </summary>
    public static BaseBlock GetNatureOnYLine(List<BaseBlock> blocklist,int yPos)
    {
        var list = from t in blocklist
            where 
            (t.BattlePosY == yPos) &&
            (t.MainType == BlockType.Attack || t.MainType == BlockType.Coin || t.MainType == BlockType.Defense || t.MainType == BlockType.Potion) && (t.LockFrom == string.Empty)
                   select t;

        if (list.Count() > 0)
        {
           BaseBlock block = list.OrderBy(x => Guid.NewGuid()).First();
           return block;

        }
     
        return null;
    }

    /// <summary>
    /// Builds a new list holding list1 and then list2, with duplicates kept and both inputs
    /// unchanged.
    /// </summary>
    public static List<T> Combine<T>(List<T> list1, List<T> list2)
    {
        List<T> list = new List<T>();
        foreach (var l in list1)
        {
            list.Add(l);
        }
        foreach (var l in list2)
        {
            list.Add(l);
        }

        return list;
    }
}
}
