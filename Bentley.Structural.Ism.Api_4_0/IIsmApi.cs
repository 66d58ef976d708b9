using System;
using System.Collections.Generic;

namespace Bentley.Structural.Ism.Api_4_0
{
    public interface IIsmApi
    {
        /// <summary>
        /// Sets length, force , mass, angle, temperature units.see IsmLengthUnit etc
        /// </summary>
        /// <exception cref="Bentley.Structural.Ism.Api_4_0.IsmException"/>
        void SetApiUnits(IsmLengthUnit lengthUnit, IsmForceUnit forceUnit, IsmMassUnit massUnit, IsmAngleUnit angleUnit, IsmTemperatureUnit temperatureUnit);
        
        /// <summary>
        /// Gets length, force , mass, angle, temperature units.see IsmLengthUnit etc
        /// </summary>
        void GetApiUnits(out IsmLengthUnit lengthUnit, out IsmForceUnit forceUnit, out IsmMassUnit massUnit, out IsmAngleUnit angleUnit, out IsmTemperatureUnit temperatureUnit);

        /// <summary>
        /// Sets user defined unit's accuracy for IsmXXXUnit.UserDefined see<see cref="Bentley.Structural.Ism.Api_4_0.IsmLengthUnit"/>
        /// </summary>
        void SetUserUnits(IsmUserUnits userUnits);

        /// <summary>
        /// If you using one DLL to interface with multiple programs, you can have more than one program using the same
        /// repository.  In the situation, an Independent ID can be created to uniquely identify the model (the model does
        /// not need to correspond directly to the program).  This Independent ID is used when you add a Custom Data Model to
        /// the repository.  SetApplicationName allows Api users who do not want to deal with Independent Ids the ability to set
        /// their application name.  Even if you do not use Independent Ids, each program should set the Application Name to
        /// some useful descriptor which would help other distinguish one program's data from another.
        /// </summary>
        /// <param name="applicationName">the application name</param>
        /// <seealso cref="Bentley.Structural.Ism.Api_4_0.IIndependentId"/>
        void SetApplicationName(string applicationName);

        /// <summary>
        /// Create an object for storing data associated with an application
        /// </summary>
        /// <param name="applicationId">ID associated with the application</param>
        /// <param name="dataId">ID associated with the bucket of data for the application</param>
        /// <returns>New custom data object</returns>
        IIsmCustomData NewCustomData(Guid applicationId, string dataId);

        /// <summary>
        ///  Store data associated with an application in a repository
        /// </summary>
        /// <param name="repositoryPath">ism repository path</param>
        /// <param name="customData">custom data object</param>
        /// <exception cref="Bentley.Structural.Ism.Api_4_0.IsmException"/>
        void SetCustomData(string repositoryPath, IIsmCustomData customData);

        /// <summary>
        /// Retreive data associated with an application from a repository
        /// </summary>
        /// <param name="repositoryPath">ism repository path</param>
        /// <param name="applicationId">ID of the application to retrieve data for.  Data for multiple applications can be stored in the repository.</param>
        /// <param name="dataId">ID of the stored data bucket for the application</param>
        /// <returns>The data.  Null if the requested data is not found.</returns>
        /// <exception cref="Bentley.Structural.Ism.Api_4_0.IsmException"/>
        IIsmCustomData GetCustomData(string repositoryPath, Guid applicationId, string dataId);

        /// <summary>
        /// Retrieve a list of IDs for all the data buckets associated with an application in a repository
        /// </summary>
        /// <param name="repositoryPath">ism repository</param>
        /// <returns>List of IDs for the stored data, or empty list if no compatible data is found</returns>
        /// <exception cref="Bentley.Structural.Ism.Api_4_0.IsmException"/>        
        IList<IIsmCustomData> GetCustomDataIds (string repositoryPath);

        /// <summary>
        /// Returns the revisions recorded for the repository at the given path; each carries its
        /// own repository path, major and minor version, author and description.
        /// </summary>
        IList<IIsmDesignHistoryRevision> GetDesignHistory(string ismRepositoryPath);

        /// <summary>
        /// Merges the revisions from the start revision through the end revision under the given
        /// description.
        /// </summary>
        void MergeDesignHistoryRevisions(IIsmDesignHistoryRevision startRevision, IIsmDesignHistoryRevision endRevision, string description);

        /// <summary>
        /// Recovers the given revision, recording the recovery under the given description.
        /// </summary>
        void RecoverDesignHistoryRevision(IIsmDesignHistoryRevision revision, string description);

        /// <summary>
        /// Undoes the revisions that follow the given revision, so that it becomes the latest.
        /// </summary>
        void UndoDesignHistoryRevisionsBackTo(IIsmDesignHistoryRevision revision);

        IIsmModel CreateModel();

        /// <summary>
        /// The filter DLL path, class name and initializer name a filter applied while reading; the
        /// WithoutUi and WithUi variants differ only in whether user interaction is allowed.
        /// </summary>
        IIsmModel ReadRepository(string repositoryPath, string filterDllPath, string filterClassName, string filterInitializer);

        IIsmModel ReadRepositoryWithoutUi(string repositoryPath, string filterDllPath, string filterClassName, string filterInitializer);

        /// <summary>
        /// Only the WithUi read takes an application model ID, linking the read to the
        /// application's own model.
        /// </summary>
        IIsmModel ReadRepositoryWithUi(string repositoryPath, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId);

        /// <summary>
        /// These overloads read the model as it stood at a recorded revision rather than at the
        /// latest state.
        /// </summary>
        IIsmModel ReadRepository(IIsmDesignHistoryRevision revision, string filterDllPath, string filterClassName, string filterInitializer);

        IIsmModel ReadRepositoryWithoutUi(IIsmDesignHistoryRevision revision, string filterDllPath, string filterClassName, string filterInitializer);

        IIsmModel ReadRepositoryWithUi(IIsmDesignHistoryRevision revision, string filterDllPath, string filterClassName, string filterInitializer);

        void CreateRepository(string repositoryPath, IIsmModel model, string historyLogMessage);

        void CreateRepositoryWithoutUi(string repositoryPath, IIsmModel model, string historyLogMessage);

        /// <summary>
        /// Unlike the plain and WithoutUi variants, this returns a bool, since the user can take
        /// part in the create.
        /// </summary>
        bool CreateRepositoryWithUi(string repositoryPath, IIsmModel model, string applicationModelId);

        bool UpdateRepository(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId);

        bool UpdateRepositoryWithUi(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId);

        /// <summary>
        /// The non-interactive update takes an explicit change magnitude and history message in
        /// place of an application model ID.
        /// </summary>
        void UpdateRepositoryWithoutUi(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, IsmChangeMagnitude magnitude, string historyLogMessage);

        /// <summary>
        /// Writes the application model to the repository without any filter arguments.
        /// </summary>
        void LiteralUpdateRepository(string repositoryPath, IIsmModel appModel, IsmChangeMagnitude magnitude, string historyLogMessage);

        /// <summary>
        /// Updates the application model from the repository and returns information about what the
        /// update did.
        /// </summary>
        IIsmUpdateApplicationInfo UpdateApplication(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId);

        IIsmUpdateApplicationInfo UpdateApplicationWithUi(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId);

        IIsmUpdateApplicationInfo UpdateApplicationWithoutUi(string repositoryPath, IIsmModel appModel, string filterDllPath, string filterClassName, string filterInitializer);

        void CompareModels(IIsmModel baseModel, IIsmModel revisedModel, string caption);

        void DisplayModel(IIsmModel model, string caption);

        void DisplayRepository(string ismRepositoryPath, string caption);

        /// <summary>
        /// latestVersionChanged reports whether the latest repository version changed while the
        /// history was shown.
        /// </summary>
        void ShowRevisionHistory(string ismRepositoryPath, out bool latestVersionChanged);

        void CompareRepositories(string baseRepositoryPath, string revisedRepositoryPath, string caption);

        IIsmModel ReadFsr(string fsrPath);

        void WriteFsr(IIsmModel model, string fsrPath);

        void DisplayFsr(string fsrPath, string caption);

        void CompareFsrs(string baseFsrPath, string revisedFsrPath, string caption);

        void WriteIModelWithUI(string ismRepositoryPath);

        /// <summary>
        /// allowPrint, allowExport and password are passed on to the written iModel.
        /// </summary>
        void WriteIModel(string ismRepositoryPath, string iModelPath, bool allowPrint, bool allowExport, string password);

        void WriteIfc(IIsmModel model, string ifcPath);

        /// <summary>
        /// tableSectionStandards lists the section standards used when importing the IFC file.
        /// </summary>
        IIsmModel ImportIfc(string ifcPath, IList<string> tableSectionStandards);

        IIsmModel ImportIfcWithUI(string ifcPath);
        
        IList<IsmObjectType> GetAllTypes();

        IList<IIsmPropertyInfo> GetPropertyInfoForType(IsmObjectType ismType);
        
        string GenerateShortId(string id);

        void BuildCaches();

        void ClearCaches();

        string ImplementationVersion();

        /// <summary>
        /// Generic entry point for named operations; check SupportsCommand first, since which
        /// commands exist is up to the implementation.
        /// </summary>
        object Command(string command, object[] parameters);

        bool SupportsCommand(string command);

        IIsmGeometryApi GeometryApi
        {
            get;
        }

        IIsmProjectWiseApi ProjectWiseApi
        {
            get;
        }
        
        #region methods to support regression testing
        
        /// <summary>
        /// Applies a filter to a model, for regression testing only.
        /// </summary>
        void Test_FilterModel(IIsmModel  model, string dllPath, string filterClassName, string filterInitializer);

        /// <summary>
        /// Compares the expected and actual models under the given test name and returns the
        /// result.
        /// </summary>
        IIsmTestResult Test_CompareModels(string testName, IIsmModel  expectedModel, IIsmModel actualModel);
        #endregion methods to support regression testing
    }
}
