using System;
using System.Collections.Generic;
using System.Linq;

namespace Bentley.Structural.Ism.Api_4_0
{
    ///<summary>
    /// The IIsmModelFilter provides an interface the user can implement to cull IIsmModel instances to only those
    /// objects and properties that are relevant to a particular consumer.  This is useful to speed up processing
    /// large models. Implementors are strongly encouraged to derive from this class, which provides default
    /// implementations for all methods that simply keep all the types and properties of the source IIsmModel.
    /// </summary>
    public abstract class IsmModelFilterImp : IIsmModelFilter
    {
        // Filter Initialization

        private IIsmApi m_ismApi;

        ///<summary>
        /// Returns the IIsmApi associated with this instance
        /// </summary>
        public IIsmApi IsmApi
        {
            get
            {
                return m_ismApi;
            }
        }

        ///<summary>
        /// Default constructor
        /// </summary>
        protected IsmModelFilterImp()
        {
        }

        ///<summary>
        /// Allows the filter to be initialized with an optional data string.
        /// </summary>
        public virtual void Initialize(string initializer)
        {
        }

        // IIsmModelFilter Interface

        ///<summary>
        /// Use the methods defined on the filter to remove unwanted objects and properties from the IIsmModel.
        /// </summary>
        /// <param name="ismApi">the IIsmApi instance associted with this IIsmModelFilter instance</param>
        /// <param name="ismModel">the IIsmModel to filter</param>
        public void FilterModel(IIsmApi ismApi, IIsmModel ismModel)
        {
            // The api is stored before filtering so overrides can reach it through IsmApi. IsmApi
            // is null until the first call.
            m_ismApi = ismApi;
            FilterModel(ismModel);
        }

        ///<summary>
        /// This FilterModel(Model) method just executes for each object in the model.:
        ///
        /// foreach (IsmObject obj in model)
        /// {
        ///     // if KeepObject is false then RemoveObject is called.
        ///     // Otherwise KeepObjectProperty is called for each defined and clearable property.
        ///     // If KeepObjectProperty returns false for the property it is cleared from the object.
        /// }
        ///
        /// In most cases calling this method will give you the results you expect.  However there
        /// are situations (EG when the filter is looking for specific structures in the model) where
        /// you may need to implement your own FilterModel method.  You MUST be aware that
        /// removing an object from the model may remove other objects.  When a structure or element
        /// is removed all elements connected to the it must be removed.  For example if a column is removed
        /// all elements connected the it including its rebar, springs, and embeds are also removed.  You MUST
        /// check if your object was removed by making sure model!=null before attempting to change or access
        /// the object in any way.
        /// </summary>
        /// <param name="ismModel">the IIsmModel instance to filter</param>
        public virtual void FilterModel(IIsmModel ismModel)
        {
            // The loop walks this list, fetched once before any removal. Objects removed as a side
            // effect of an earlier removal still appear in it, which is why the Model check
            // follows.
            IList<IIsmObject> allObjects = ismModel.GetObjects();

            foreach (IIsmObject obj in allObjects)
            {
                if (obj.Model == null)
                // Filtering one object can cause other objects to be removed, so
                //  you must check to make sure that the object still exists in the 
                //  model before trying to filter it.
                {
                    continue;
                }
                // A discarded object is removed whole, so its properties are not visited.
                if (!KeepObject(obj))
                {
                    ismModel.RemoveObject(obj);
                }
                else
                {
                    // Only defined properties are offered, and of those only the clearable ones
                    // reach KeepObjectProperty. Non-clearable properties always survive.
                    IEnumerable<string> propertyNames = obj.DefinedProperties();

                    foreach (String propertyName in propertyNames)
                    {
                        IIsmPropertyInfo propInfo = obj.GetPropertyInfo(propertyName);
                        if (propInfo.IsClearable)
                        {
                            if (!KeepObjectProperty(obj, propertyName))
                            {
                                obj.ClearProperty(propertyName);
                            }
                        }
                    } // foreach property
                } // if(keepObject)...else
            } // foreach object
        } // FilterModel

        ///<summary>
        /// Returns whether or not a particular object should be retained in the model.
        /// <para/>
        /// When overriding this method, be careful when calling object methods because the object may have
        /// been previously removed.  When a structure or element is removed all elements connected to it is
        /// also removed. For example, if a column structure is removed all elements connected to it including
        /// its rebar, springs, or embeds are also removed.  If obj.Model is null then the object has been
        /// removed from the model and cannot be kept.
        /// </summary>
        /// <param name="ismObject">the object to evaluate</param>
        /// <returns>true to retain the object, false to discard</returns>
        public virtual bool KeepObject(IIsmObject ismObject)
        {
            // A null object is rejected before any type lookup.
            if (ismObject == null)
            {
                throw new ArgumentNullException("ismObject");
            }
            // By default the decision depends only on the object's type.
            return KeepObjectType(ismObject.IsmType);
        }

        ///<summary>
        /// Determines if objects of an IsmObjectType should be kept.
        /// </summary>
        /// <param name="ismObjectType">The object type to evaluate</param>
        /// <returns>true to retain the object, false to discard</returns>
        public virtual bool KeepObjectType(IsmObjectType ismObjectType)
        {
            // The default keeps every type, so the base filter changes nothing unless it is
            // overridden.
            return true;
        }

        ///<summary>
        /// Determines whether or not to retain a property value in the structure.
        /// </summary>
        /// <param name="ismObject">the object of the property to evaluate</param>
        /// <param name="ismPropertyName">the property name to evaluate</param>
        /// <returns>true to retain the object, false to clear the property</returns>
        public virtual bool KeepObjectProperty(IIsmObject ismObject, string ismPropertyName)
        {
            if (ismObject == null)
            {
                throw new ArgumentNullException("ismObject");
            }
            // By default the decision depends only on the type and the property name, not on the
            // object's values.
            return KeepObjectTypeProperty(ismObject.IsmType, ismPropertyName);
        }
        ///<summary>
        /// Determines whether or not to retain a property value in the structure.
        /// </summary>
        /// <param name="ismType">the type of object of the property to evaluate</param>
        /// <param name="ismPropertyName">the property name to evaluate</param>
        /// <returns>true to retain the object, false to clear the property</returns>
        public virtual bool KeepObjectTypeProperty(IsmObjectType ismType, string ismPropertyName)
        {
            return true;
        }

        ///<summary>
        /// Returns a list of object types to pre-load into the IsmApi before doing the filtering.
        /// Implement this function to indicate which types the filter operates on.  This
        /// can be used to increase performance of large models by only reading the information
        /// that is required.
        /// </summary>
        /// <returns>list of object types to read first</returns>
        public virtual IList<IsmObjectType> GetPreFilterTypeList()
        {
            // Null means no pre-load list is requested.
            return null;
        }
    }
}
