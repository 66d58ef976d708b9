using System;
using System.Collections.Generic;
using System.Linq;

namespace Bentley.Structural.Ism.Api_4_0
{
    // IsmModelFilterImps.cs contains a variety of helper derivations.

    ///<summary>
    /// Base class that makes filtering decisions based upon a map of IsmObjectType and
    /// string (the property name) to boolean values.
    /// </summary>
    public abstract class IsmModelFilterByMap : IsmModelFilterImp
    {
        // private non-static members

        private Dictionary<IsmObjectType, Dictionary<string, bool>> m_keeperPropertyNames;
        /// <summary>
        /// A one-entry cache holding the map of the last type looked up. It avoids a dictionary
        /// lookup per property of consecutive objects of the same type.
        /// </summary>
        private Dictionary<string, bool> m_cachedKeeperPropertiesForLastObjectType;
        private IsmObjectType m_cachedLastObjectType;

        // Protected methods

        ///<summary>
        /// Default constructor.
        /// </summary>
        protected IsmModelFilterByMap()
        {
            m_keeperPropertyNames = new Dictionary<IsmObjectType, Dictionary<string, bool>>();
            // Starting at Unset makes the first real lookup go to the dictionary.
            m_cachedLastObjectType = IsmObjectType.Unset;
        }

        ///<summary>
        /// Returns a map of properties for the ISM Type at hand, using a cached
        /// value if it has the same type.
        /// </summary>
        /// <param name="ismObjectType">the object type to evaluate</param>
        /// <returns>the dictionary mapping to use</returns>
        protected Dictionary<string, bool> GetPropertyMap(IsmObjectType ismObjectType)
        {
            // The cache is updated only after a successful lookup. A type that was never added
            // throws and leaves the cache unchanged.
            if (ismObjectType != m_cachedLastObjectType)
            {
                Dictionary<string, bool> propertyNames;
                if (!m_keeperPropertyNames.TryGetValue(ismObjectType, out propertyNames))
                    throw new ArgumentOutOfRangeException("ISM Type " + ismObjectType.ToString() + " was never added via AddKeeperObjectType");
                m_cachedKeeperPropertiesForLastObjectType = propertyNames;
                m_cachedLastObjectType = ismObjectType;
            }
            return m_cachedKeeperPropertiesForLastObjectType;
        }


        // Public non-virtual methods

        ///<summary>
        /// Adds the object type (e.g., beam) to the list of object types kept when the model is filtered.
        /// </summary>
        /// <param name="ismObjectType">the object type to keep</param>
        public void AddKeeperObjectType(IsmObjectType ismObjectType)
        {
            // Adding the same type twice throws, so each type has exactly one property map.
            if (m_keeperPropertyNames.ContainsKey(ismObjectType))
                throw new ArgumentOutOfRangeException("ISM Type " + ismObjectType.ToString() + " has already been added via AddKeeperObjectType");

            // A new type starts with an empty map. Its objects are kept, but every clearable
            // property is cleared until AddKeeperProperty adds names.
            m_keeperPropertyNames.Add(ismObjectType, new Dictionary<string, bool>());
        }

        ///<summary>
        /// Adds a property name of the object type to the map of properties to keep.
        /// </summary>
        /// <param name="ismObjectType">the object type to consider</param>
        /// <param name="ismPropertyName">the property name to keep</param>
        public void AddKeeperProperty(IsmObjectType ismObjectType, string ismPropertyName)
        {
            if (ismPropertyName == null)
            {
                throw new ArgumentNullException("ismPropertyName");
            }

            // The type must already have been added through AddKeeperObjectType, or GetPropertyMap
            // throws.
            Dictionary<string, bool> propertyNames =
                GetPropertyMap(ismObjectType);
            // The stored value is always true. Only the presence of the key matters, and repeated
            // adds are harmless.
            propertyNames[ismPropertyName] = true;
        }

        // IIsmModelFilter overrides

        ///<summary>
        /// Returns if the IIsmObject should be retained or discarded based on it's IsmType property on the
        /// structure.
        /// </summary>
        /// <param name="ismObjectType">the ISM object type to evaluate based upon a mapping</param>
        /// <returns>true to retain the object, false to discard</returns>
        public override bool KeepObjectType(IsmObjectType ismObjectType)
        {
            // The cached type is checked first as a shortcut. It was only ever set for a type
            // found in the map.
            return ismObjectType == m_cachedLastObjectType || m_keeperPropertyNames.ContainsKey(ismObjectType);
        }

        ///<summary>
        /// Returns if a given property name and type should be keeped based upon a mapping.  If the property
        /// is in the map then it is kept, otherwise it is cleared.
        /// </summary>
        /// <param name="ismType">The IsmObjectType to evaluate based upon a mapping.</param>
        /// <param name="ismPropertyName">the IIsmObject property to evaluate based upon a mapping</param>
        /// <returns>true to retain the object, false to ignore</returns>
        public override bool KeepObjectTypeProperty(IsmObjectType ismType, string ismPropertyName)
        {
            if (ismPropertyName == null)
            {
                throw new ArgumentNullException("ismPropertyName");
            }

            Dictionary<string, bool> propertyNames =
                GetPropertyMap(ismType);

            // Uses the dictionary's default ordinal, case-sensitive comparison, so names must
            // match the IsmPropName constants exactly.
            return propertyNames.ContainsKey(ismPropertyName);
        }

        /// <summary>
        /// Lists every type added through AddKeeperObjectType. The order follows the dictionary's
        /// key enumeration, which is not specified.
        /// </summary>
        public override IList<IsmObjectType> GetPreFilterTypeList()
        {
            // Overridden to return the IsmObjectType keys in a list.
            IList<IsmObjectType> types = new List<IsmObjectType>();
            foreach (IsmObjectType type in m_keeperPropertyNames.Keys)
            {
                types.Add(type);
            }
            return types;
        }
    }

    ///<summary>
    /// Base class that makes filtering decisions based upon a map of substructures that
    /// everything a caller wants to keep.
    /// </summary>
    public abstract class IsmModelFilterBySubStructures : IIsmModelFilter
    {
        // private non-static members

        ///<summary>
        /// IsmSubstructures this filter will look for, store information in the dictionary below to help
        /// produce IsmObjects for this list of substructures.
        /// </summary>
        private Dictionary<string, IIsmSubStructure> m_subStructuresToKeep;
        /// <summary>
        /// Both name and Id maps store the key as their own value, so each dictionary works as a
        /// set. Repeated adds are ignored.
        /// </summary>
        private Dictionary<string, string> m_subStructureNamesToKeep;
        private Dictionary<string, string> m_subStructureIdsToKeep;
        private IIsmApi m_ismApi;

        ///<summary>
        /// Returns the IIsmApi instance associated with the filter.
        /// </summary>
        /// <remarks>
        /// This property is only valid after FilterModel has been called
        /// </remarks>
        public IIsmApi IsmApi
        {
            get
            {
                return m_ismApi;
            }
        }

        ///<summary>
        /// Default constructor.
        /// </summary>
        protected IsmModelFilterBySubStructures()
        {
            m_subStructuresToKeep = new Dictionary<string, IIsmSubStructure>();
            m_subStructureNamesToKeep = new Dictionary<string, string>();
            m_subStructureIdsToKeep = new Dictionary<string, string>();
        }

        ///<summary>
        /// Allows the filter to be initialized with an optional data string.
        /// </summary>
        public virtual void Initialize(string initializer)
        {
        }

        ///<summary>
        /// Adds a substructure to the list of ones kept.
        /// </summary>
        /// <param name="subStructure">the substructure to keep.</param>
        public void AddSubStructureToKeep(IIsmSubStructure subStructure)
        {
            if (subStructure == null)
            {
                throw new ArgumentNullException("subStructure cannot be null");
            }
            // Keyed by Id, so adding a substructure whose Id is already present replaces the
            // stored instance.
            m_subStructuresToKeep[subStructure.Id] = subStructure;
        }

        ///<summary>
        /// Adds a substructure (by name) to the list of ones to keep.  Note there
        /// could be multiple substructures with the same name.
        /// </summary>
        /// <param name="subStructureName">the substructure name to keep</param>
        public void AddSubStructureToKeepByName(string subStructureName)
        {
            if (String.IsNullOrEmpty(subStructureName))
            {
                throw new ArgumentNullException("subStructureName cannot be null or empty string");
            }
            // Names wait here until InitializeSubStructureMap matches them against the model's
            // substructures.
            m_subStructureNamesToKeep[subStructureName] = subStructureName;
        }

        ///<summary>
        /// Adds a substructure (by Id) to the list of ones to keep
        /// </summary>
        /// <param name="subStructureId">the substructure Id to keep</param>
        public void AddSubStructureToKeepById(string subStructureId)
        {
            if (String.IsNullOrEmpty(subStructureId))
            {
                throw new ArgumentNullException("subStructureId cannot be null or empty string");
            }
            m_subStructureIdsToKeep[subStructureId] = subStructureId;
        }

        ///<summary>
        /// Use the methods defined on the filter to remove unwanted objects and properties from the IIsmModel.
        /// </summary>
        /// <param name="ismApi">the IIsmApi instance associted with this IIsmModelFilter instance</param>
        /// <param name="ismModel">the IIsmModel to filter</param>
        public void FilterModel(IIsmApi ismApi, IIsmModel ismModel)
        {
            m_ismApi = ismApi;
            // Names and Ids must be turned into instances before filtering. Otherwise only
            // substructures added directly would count when KeepObject is evaluated.
            InitializeSubStructureMap(ismModel);
            FilterModel(ismModel);
        }

        ///<summary>
        /// Filters out any object that's not in the substructure list IsmSubstructuresToKeep,
        /// the entire structure of a substructure being processed is retained.
        /// <para/>
        /// This method just executes this code:
        ///
        /// foreach (IsmObject obj in model)
        /// {
        ///     if (!KeepObject(obj))
        ///     {
        ///         model.RemoveObject(obj);
        ///     }
        /// }
        ///
        /// In most cases calling this method will give you the results you expect.  However there
        /// are situations (EG when the filter is looking for specific structures in the model) where
        /// you may need to implement your own FilterModel method.
        /// </summary>
        /// <param name="ismModel"></param>
        public virtual void FilterModel(IIsmModel ismModel)
        {
            IList<IIsmObject> allObjects = ismModel.GetObjects();
            foreach (IIsmObject obj in allObjects)
            {
                // An object already removed by an earlier removal is skipped rather than evaluated
                // or removed again.
                if (obj.Model == null)
                {
                    // Filtering one object may produce other objects to be removed, so
                    // an object could be removed before this loop has a chance to fetch
                    // it here.
                    continue;
                }
                if (!KeepObject(obj))
                {
                    ismModel.RemoveObject(obj);
                }
            }
        }

        ///<summary>
        /// Identifies if an object should be kept or discarded based upon the list of
        /// IsmSubstructures the caller indicated it wanted to save.  The same logic
        /// implemented in IsmSubstructure.IsAssigned is used here to decide if an object
        /// should be kept.
        /// </summary>
        /// <param name="ismObject">the object to check for processing</param>
        /// <returns>true to retain the object, false to ignore</returns>
        public virtual bool KeepObject(IIsmObject ismObject)
        {
            // The kept substructure objects are themselves retained, not just their members.
            if (m_subStructuresToKeep.ContainsKey(ismObject.Id))
            {
                return true;
            }

            // Every kept substructure is scanned per object, and the first one that claims the
            // object keeps it.
            foreach (IIsmSubStructure substructure in m_subStructuresToKeep.Values)
            {
                if (substructure.IsObjectAssigned(ismObject, true))
                {
                    return true;
                }
            }
            // With no substructures registered, every object is removed.
            return false;
        }
        public IList<IsmObjectType> GetPreFilterTypeList()
        {
            return null;
        }

        // Protected methods

        ///<summary>
        /// Method that must be executed before a filter use this base class executes, it converts
        /// the user specified (using AddSubStructureToKeepByName or AddSubStructureToKeepById) name or
        /// id to the actual IIsmSubStructure instance.
        /// </summary>
        /// <param name="ismModel">the model the user is modifying.</param>
        protected void InitializeSubStructureMap(IIsmModel ismModel)
        {
            // A match by Id takes precedence. The name is consulted only when the Id does not
            // match, and substructures with a null or empty name never match by name.
            IList<IIsmSubStructure> subStructures = ismModel.GetSubStructures();
            foreach (IIsmSubStructure substructure in subStructures)
            {
                if (m_subStructureIdsToKeep.ContainsKey(substructure.Id))
                {
                    AddSubStructureToKeep(substructure);
                }
                else
                {
                    string structureName = substructure.Name;
                    if (!String.IsNullOrEmpty(structureName))
                    {
                        // Every substructure carrying a listed name is kept, since several may
                        // share that name.
                        if (m_subStructureNamesToKeep.ContainsKey(structureName))
                        {
                            AddSubStructureToKeep(substructure);
                        }
                    }
                }
            }
        }
    }
}
