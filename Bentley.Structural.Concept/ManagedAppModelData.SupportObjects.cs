using System.Collections.Generic;

internal partial struct ManagedAppModelData
{
    /// <summary>
    /// A support member (column or wall) that crosses the import story maps to an engine object
    /// below the story and one above it, mapped in that order. Each is written to its slot as a new
    /// handle that the engine frees; a slot with no object mapped keeps its value.
    /// </summary>
    public unsafe void GetRequiredCptSupportObjects(string ismId, AppObjectHandle* cptObjBelow, AppObjectHandle* cptObjAbove)
    {
        IList<int> cptUids = TryGetCptUidsFromIsmId(ismId);
        if (cptUids.Count > 0)
        {
            EngineObject.Store(cptObjBelow, EngineObject.FindByUid(cptUids[0]));
        }
        if (cptUids.Count > 1)
        {
            EngineObject.Store(cptObjAbove, EngineObject.FindByUid(cptUids[1]));
        }
    }
}
