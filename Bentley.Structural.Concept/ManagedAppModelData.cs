/*
 * Tracks an ISM model session: the working model, the model read when loading data, the target
 * story and substructure, and two export settings. Its core is a two-way, many-to-many index
 * between ISM object ids and integer uids taken from native object handles. Each pair added lands
 * in both dictionaries, and each removal clears both, dropping any key whose list becomes empty.
 * Public methods that take handles first turn an AppObjectHandle pointer into a uid through
 * Module1. Lookup helpers search the pre-filter model or carry query-model members into the
 * working model, creating them there when absent.
 */
using System.Collections.Generic;
using Bentley.Structural.Ism.Api_4_0;
using Bentley.Structural.Concept;

internal partial struct ManagedAppModelData
{
    /// <summary>
    /// Starts with both mapping dictionaries and both missing-material lists empty. The import
    /// substructure, the pre-filter model and the reference map stay null, so the Find methods that
    /// read m_prefilterModel need it assigned before use.
    /// </summary>
    private ManagedAppModelData(IIsmModel model, IIsmModel queryModel, IIsmStory importStory, ExportControl exportSupportMembers, ExportControl exportBalanceLoading)
    {
        m_model = model;
        m_queryModel = queryModel;
        m_importStory = importStory;
        m_importSubStructure = null;
        m_mapIsmIdToCptIdList = new Dictionary<string, IList<int>>();
        m_mapCptIdToIsmIdList = new Dictionary<int, IList<string>>();
        m_cptMemberIdsWithoutMaterial = new List<int>();
        m_cptRebarIdsWithoutMaterial = new List<int>();
        this.m_prefilterModel = null;
        this.m_rssIdToIsmId = null;
        this.m_exportSupportMembers = exportSupportMembers;
        this.m_exportBalanceLoading = exportBalanceLoading;
    }

    /// <summary>
    /// Gets the uid by reinterpreting the pointer as NativeRecord34*, taking its object handle and
    /// then that handle's uid, and records the pair in both directions.
    /// </summary>
    public unsafe void AddObjectMapping(IIsmObject ismObj, AppObjectHandle* cptObj)
    {
        AddObjectMapping(ismObj.Id, Module1.GetObjectUid(Module1.GetObjectHandle((NativeRecord34*)cptObj)));
    }

    /// <summary>
    /// Appends without checking for an existing pair. Adding (A, 5) twice gives A→[5,5] and
    /// 5→[A,A]; one RemoveObjectMapping call then leaves A→[5] and 5→[A].
    /// </summary>
    private void AddObjectMapping(string ismId, int cptUid)
    {
        // do ism id to cpt id list
        if (!m_mapIsmIdToCptIdList.ContainsKey(ismId))
        {
            m_mapIsmIdToCptIdList[ismId] = new List<int>();
        }
        m_mapIsmIdToCptIdList[ismId].Add(cptUid);

        // do cpt id to ism id list
        if (!m_mapCptIdToIsmIdList.ContainsKey(cptUid))
        {
            m_mapCptIdToIsmIdList[cptUid] = new List<string>();
        }
        m_mapCptIdToIsmIdList[cptUid].Add(ismId);
    }

    /// <summary>
    /// Links every id of the given ISM objects to the single uid of one native object, so several
    /// ISM objects can map to one app object.
    /// </summary>
    public unsafe void AddObjectMappings(IList<IIsmObject> ismObjs, AppObjectHandle* appObj)
    {
        AddObjectMappings(IsmUtil.GetObjectIds(ismObjs), Module1.GetObjectUid(Module1.GetObjectHandle((NativeRecord34*)appObj)));
    }

    private void AddObjectMappings(IList<string> ismIds, int cptUid)
    {
        foreach (string ismId in ismIds)
        {
            AddObjectMapping(ismId, cptUid);
        }
    }

    public unsafe void RemoveObjectMapping(IIsmObject ismObj, AppObjectHandle* cptObj)
    {
        RemoveObjectMapping(ismObj.Id, Module1.GetObjectUid(Module1.GetObjectHandle((NativeRecord34*)cptObj)));
    }

    /// <summary>
    /// For a missing key, Remove runs on a throwaway empty list and changes nothing, and removing
    /// the absent key is ignored by the dictionary, so unlinking an unknown pair is a no-op.
    /// List.Remove drops only the first matching entry. A key is deleted once its list is empty,
    /// which keeps the two dictionaries mirror images.
    /// </summary>
    private void RemoveObjectMapping(string ismId, int cptUid)
    {
        // remove ism id to cpt id
        IList<int> cptUidList = null;
        if (!m_mapIsmIdToCptIdList.TryGetValue(ismId, out cptUidList))
        {
            cptUidList = new List<int>();
        }
        cptUidList.Remove(cptUid);

        if (cptUidList.Count == 0)
        {
            m_mapIsmIdToCptIdList.Remove(ismId);
        }

        // remove cpt id to ism id
        IList<string> ismIdList = null;
        if (!m_mapCptIdToIsmIdList.TryGetValue(cptUid, out ismIdList))
        {
            ismIdList = new List<string>();
        }
        ismIdList.Remove(ismId);
        if (ismIdList.Count == 0)
        {
            m_mapCptIdToIsmIdList.Remove(cptUid);
        }
    }

    /// <summary>
    /// When the id is found, returns the live list stored in the map, so changing that list alters
    /// the mapping. Otherwise returns a new empty list that is not stored.
    /// </summary>
    private IList<int> TryGetCptUidsFromIsmId(string ismId)
    {
        IList<int> dataUIDs = null;
        if (m_mapIsmIdToCptIdList.TryGetValue(ismId, out dataUIDs))
        {
            return dataUIDs;
        }
        return new List<int>();
    }

    /// <summary>
    /// Same contract as TryGetCptUidsFromIsmId in the reverse direction: the stored list itself, or
    /// a detached empty list for an unknown uid.
    /// </summary>
    private IList<string> TryGetIsmIdsFromCptUid(int cptUID)
    {
        IList<string> ismIds = null;
        if (m_mapCptIdToIsmIdList.TryGetValue(cptUID, out ismIds))
        {
            return ismIds;
        }
        return new List<string>();
    }

    /// <summary>
    /// A null or empty name changes nothing and returns null. Otherwise a substructure is added
    /// with a null id, named, made the model's active substructure and returned.
    /// </summary>
    private static IIsmSubStructure SetSubStructureIfNameSet(IIsmModel model, string subStructureName)
    {
        if (!string.IsNullOrEmpty(subStructureName))
        {
            IIsmSubStructure newSubStructure = model.AddSubStructure(null);
            newSubStructure.Name = subStructureName;
            model.ActiveSubStructure = newSubStructure;
            return newSubStructure;
        }
        return null;
    }

    /// <summary>
    /// Keyed on the id rather than the name. A null or empty id returns null and leaves the model
    /// untouched. A non-empty id creates the substructure with that id, names it with
    /// subStructureName even when that is null, and makes it active.
    /// </summary>
    private static IIsmSubStructure SetSubStructureIfIdSet(IIsmModel model, string subStructureId, string subStructureName)
    {
        if (!string.IsNullOrEmpty(subStructureId))
        {
            IIsmSubStructure newSubStructure = model.AddSubStructure(subStructureId);
            newSubStructure.Name = subStructureName;
            model.ActiveSubStructure = newSubStructure;
            return newSubStructure;
        }
        return null;
    }

    public IIsmModel GetModel() { return m_model; }
    public IIsmModel GetQueryModel() { return m_queryModel; }
    public IIsmStory GetImportStory() { return m_importStory; }

    public void SetImportStory(IIsmStory story)
    {
        this.m_importStory = story;
    }

    public IIsmSubStructure GetImportSubStructure()
    {
        return m_importSubStructure;
    }

    public void SetImportSubStructure(IIsmSubStructure subStructure)
    {
        this.m_importSubStructure = subStructure;
    }

    public ExportControl ExportSupportMembers()
    {
        return m_exportSupportMembers;
    }

    public ExportControl ExportBalanceLoading()
    {
        return m_exportBalanceLoading;
    }

    /// <summary>
    /// Computes the uid once and unlinks each id from it. Ids not linked to that uid pass through
    /// RemoveObjectMapping without effect.
    /// </summary>
    public unsafe void RemoveObjectMappings(IList<string> ismIds, AppObjectHandle* cptObj)
    {
        int cptUid = Module1.GetObjectUid(Module1.GetObjectHandle((NativeRecord34*)cptObj));
        foreach (string ismId in ismIds)
        {
            RemoveObjectMapping(ismId, cptUid);
        }
    }

    /// <summary>
    /// Unlinks an ISM id from every uid it maps to, and removes the id from each of those uids'
    /// reverse lists.
    /// </summary>
    public void RemoveIsmIdMap(string ismId)
    {
        IList<int> dataUIDs = null;
        if (!m_mapIsmIdToCptIdList.TryGetValue(ismId, out dataUIDs))
        {
            dataUIDs = new List<int>();
        }

        // Copies to an array first because each RemoveObjectMapping call removes from the very
        // list being read and finally drops it from the map. With A→[3,7], the snapshot still
        // visits both 3 and 7 after the live list shrinks.
        int[] dataUIDArray = new int[dataUIDs.Count];
        dataUIDs.CopyTo(dataUIDArray, 0);
        for (int i = 0; i < dataUIDArray.Length; i++)
        {
            RemoveObjectMapping(ismId, dataUIDArray[i]);
        }
    }

    #region testy func

    /// <summary>
    /// Forwards the object's Id, with both handle pointers, to the overload that takes an id
    /// string.
    /// </summary>
    public unsafe void GetRequiredCptSupportObjects(IIsmObject ismObject, AppObjectHandle* cptObjBelow, AppObjectHandle* cptObjAbove)
    {
        GetRequiredCptSupportObjects(ismObject.Id, cptObjBelow, cptObjAbove);
    }

    /// <summary>
    /// Appends without deduplication, so the same uid can be listed more than once;
    /// AddCptRebarIdWithNoMaterial behaves the same way.
    /// </summary>
    public void AddCptMemberIdWithNoMaterial(int dataUID)
    {
        m_cptMemberIdsWithoutMaterial.Add(dataUID);
    }

    public void AddCptRebarIdWithNoMaterial(int dataUID)
    {
        m_cptRebarIdsWithoutMaterial.Add(dataUID);
    }

    /// <summary>
    /// Each of the six Find methods searches m_prefilterModel, not m_model, and needs it non-null.
    /// An id that is not found yields null; a found object is cast through Module1 to the requested
    /// kind.
    /// </summary>
    public IIsmSurfaceMember FindSurfaceMemberById(string id)
    {
        IIsmObject foundObj = m_prefilterModel.FindObject(id);
        return foundObj != null ? Module1.CastToSurfaceMember(foundObj) : null;
    }

    public IIsmStory FindStoryById(string id)
    {
        IIsmObject foundObj = m_prefilterModel.FindObject(id);
        return foundObj != null ? Module1.CastToStory(foundObj) : null;
    }

    public IIsmMember FindMemberById(string id)
    {
        IIsmObject foundObj = m_prefilterModel.FindObject(id);
        return foundObj != null ? Module1.CastToMember(foundObj) : null;
    }

    /// <summary>
    /// Looks up by obj.Id, so obj must be non-null. It may come from another model, and the object
    /// returned belongs to the pre-filter model.
    /// </summary>
    public IIsmSurfaceMember FindSurfaceMember(IIsmSurfaceMember obj)
    {
        IIsmObject foundObj = m_prefilterModel.FindObject(obj.Id);
        return foundObj != null ? Module1.CastToSurfaceMember(foundObj) : null;
    }

    public IIsmStory FindStory(IIsmStory obj)
    {
        IIsmObject foundObj = m_prefilterModel.FindObject(obj.Id);
        return foundObj != null ? Module1.CastToStory(foundObj) : null;
    }

    public IIsmMember FindMember(IIsmMember obj)
    {
        IIsmObject foundObj = m_prefilterModel.FindObject(obj.Id);
        return foundObj != null ? Module1.CastToMember(foundObj) : null;
    }

    /// <summary>
    /// Maps a member from the query model to the working model. When both fields reference the same
    /// model object, the input is returned unchanged. Otherwise the working model is searched by
    /// Id. If the member is absent there, a curve or surface member is created with the same Id,
    /// chosen by whichever cast succeeds, and any other member kind gives null.
    /// </summary>
    public IIsmMember GetRebarMemberInModelFromQueryObject(IIsmMember queryMember)
    {
        if (m_queryModel == m_model) { return queryMember; }

        IIsmObject foundObj = m_model.FindObject(queryMember.Id);
        if (foundObj != null) { return Module1.CastToMember(foundObj); }

        if (Module1.CastMemberToCurveMember(queryMember) != null)
        {
            return m_model.AddCurveMember(queryMember.Id);
        }
        else if (Module1.CastMemberToSurfaceMember(queryMember) != null)
        {
            return m_model.AddSurfaceMember(queryMember.Id);
        }
        return null;
    }

    #endregion

    private IIsmModel m_model; ///< Model we are currently working on
    private IIsmModel m_queryModel; ///< Model to used when loading data.

    private IIsmStory m_importStory; ///< The story created for the imported members.

    private IIsmSubStructure m_importSubStructure; ///< The subStructure created for the imported members


    /// <summary>
    /// The add and remove methods here keep each (id, uid) pair in this map exactly as often as the
    /// reverse pair appears in m_mapCptIdToIsmIdList, and leave no key with an empty list.
    /// </summary>
    private Dictionary<string, IList<int>> m_mapIsmIdToCptIdList; ///< Mapping from ism id to cpt ids
    private Dictionary<int, IList<string>> m_mapCptIdToIsmIdList; ///< Mapping from cpt id to ism ids

    private List<int> m_cptMemberIdsWithoutMaterial;
    private List<int> m_cptRebarIdsWithoutMaterial;

    private IIsmModel m_prefilterModel; ///< Pre-Filter model.

    private Dictionary<int, string> m_rssIdToIsmId; ///< map of refernce string to ism id

    private ExportControl m_exportSupportMembers;
    private ExportControl m_exportBalanceLoading;
}

/// <summary>
/// Plain holder for a story's name and reference elevation; New fills both fields.
/// </summary>
internal class IsmStoryDef
{
    public string m_Name;
    public double m_ReferenceElevation = 0.0;

    public static IsmStoryDef New(string Name, double ReferenceElevation)
    {
        IsmStoryDef instance = new IsmStoryDef();
        instance.m_Name = Name;
        instance.m_ReferenceElevation = ReferenceElevation;
        return instance;
    }
}

/// <summary>
/// Holds the settings for one concrete mix, plus a slab flag and an X/Y position, filled by the New
/// factories.
/// </summary>
internal class IsmConcreteMixDef
{
    public string m_Name;
    public IsmConcreteCompressiveStrengthTest m_CompressiveStrengthTest;
    public double m_CompressiveStrength;
    public double m_FirstLoadCompressiveStrength;
    public IsmConcretePropertyCalc m_ElasticModulusCalc;
    public double m_SpecifiedElasticModulus;
    public double m_FirstLoadSpecifiedElasticModulus;
    public double m_PoissonsRatio;
    public double m_UnitMass;
    public bool m_addSlab = false;
    public double m_posX = 0.0;
    public double m_posY = 0.0;

    /// <summary>
    /// Shorter factory that delegates to the full one with addSlab false and position (0, 0), the
    /// same values as the field defaults.
    /// </summary>
    public static unsafe IsmConcreteMixDef New(sbyte* name, IsmConcreteCompressiveStrengthTest CompressiveStrengthTest, double CompressiveStrength, double FirstLoadCompressiveStrength, IsmConcretePropertyCalc ElasticModulusCalc, double SpecifiedElasticModulus, double FirstLoadSpecifiedElasticModulus, double PoissonsRatio, double UnitMass)
    {
        return New(name, CompressiveStrengthTest, CompressiveStrength, FirstLoadCompressiveStrength, ElasticModulusCalc, SpecifiedElasticModulus, FirstLoadSpecifiedElasticModulus, PoissonsRatio, UnitMass, false, 0.0, 0.0);
    }

    public static unsafe IsmConcreteMixDef New(sbyte* name, IsmConcreteCompressiveStrengthTest CompressiveStrengthTest, double CompressiveStrength, double FirstLoadCompressiveStrength, IsmConcretePropertyCalc ElasticModulusCalc, double SpecifiedElasticModulus, double FirstLoadSpecifiedElasticModulus, double PoissonsRatio, double UnitMass, bool addSlab, double posX, double posY)
    {
        IsmConcreteMixDef instance = new IsmConcreteMixDef();
        // Copies the null-terminated byte string at name into a managed string, so the native
        // buffer need not outlive this definition.
        instance.m_Name = new string(name);
        instance.m_CompressiveStrengthTest = CompressiveStrengthTest;
        instance.m_CompressiveStrength = CompressiveStrength;
        instance.m_FirstLoadCompressiveStrength = FirstLoadCompressiveStrength;
        instance.m_ElasticModulusCalc = ElasticModulusCalc;
        instance.m_SpecifiedElasticModulus = SpecifiedElasticModulus;
        instance.m_FirstLoadSpecifiedElasticModulus = FirstLoadSpecifiedElasticModulus;
        instance.m_PoissonsRatio = PoissonsRatio;
        instance.m_UnitMass = UnitMass;
        instance.m_addSlab = addSlab;
        instance.m_posX = posX;
        instance.m_posY = posY;
        return instance;
    }
}
