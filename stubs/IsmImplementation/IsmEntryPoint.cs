// Stand-in for the ISM repository implementation that IsmEntryPoint (002) loads from the file named by
// ISM_ENTRYPOINT_PATH_4_0: the entry point class and the IIsmApi it hands out. Repositories are XML files
// (Repository.cs); reading one applies the named model filter. Members that nothing in the project calls
// are in NotSupported.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Bentley.Structural.Ism.Api_4_0;

namespace Bentley.Structural.Ism.EntryPoint_1_0
{
    public static class IsmEntryPoint
    {
        /// <summary>
        /// Returns a new IIsmApi for interface "IIsmApi", version 4.x.
        /// </summary>
        public static object GetInterface(string interfaceName, int majorVersionNumber, int minorVersionNumber)
        {
            if (interfaceName != "IIsmApi" || majorVersionNumber != 4)
                throw new NotSupportedException("Interface " + interfaceName + " " + majorVersionNumber + "." + minorVersionNumber + " is not implemented");
            return new Api();
        }
    }

    internal sealed partial class Api : IIsmApi
    {
        internal readonly Units Units = new Units();
        internal string ApplicationName;
        internal IsmUserUnits? UserUnits;
        readonly GeometryApi m_geometryApi = new GeometryApi();
        Dictionary<string, PropertyInfo> m_propertyInfos;

        internal static string ShortId(string id) { return id.Length > 8 ? id.Substring(0, 8) : id; }

        public void SetApiUnits(IsmLengthUnit lengthUnit, IsmForceUnit forceUnit, IsmMassUnit massUnit, IsmAngleUnit angleUnit, IsmTemperatureUnit temperatureUnit)
        {
            Units.Length = lengthUnit;
            Units.Force = forceUnit;
            Units.Mass = massUnit;
            Units.Angle = angleUnit;
            Units.Temperature = temperatureUnit;
        }

        public void SetUserUnits(IsmUserUnits userUnits) { UserUnits = userUnits; }
        public void SetApplicationName(string applicationName) { ApplicationName = applicationName; }
        public IIsmGeometryApi GeometryApi { get { return m_geometryApi; } }
        public IIsmModel CreateModel() { return new Model(this); }

        /// <summary>
        /// Builds the property information for every IsmPropName name.
        /// </summary>
        public void BuildCaches()
        {
            var infos = new Dictionary<string, PropertyInfo>();
            foreach (var name in IsmPropName.GetAllPropertyNames())
                infos[name] = new PropertyInfo(!IsmObject.NotClearable.Contains(name));
            m_propertyInfos = infos;
        }

        internal PropertyInfo PropertyInfo(string name)
        {
            if (m_propertyInfos == null)
                BuildCaches();
            PropertyInfo info;
            return m_propertyInfos.TryGetValue(name, out info) ? info : new PropertyInfo(!IsmObject.NotClearable.Contains(name));
        }

        public void CreateRepository(string repositoryPath, IIsmModel model, string historyLogMessage)
        {
            Repository.Write(LocalPath(repositoryPath), (Model)model, ApplicationName, historyLogMessage);
        }

        public void CreateRepositoryWithoutUi(string repositoryPath, IIsmModel model, string historyLogMessage)
        {
            CreateRepository(repositoryPath, model, historyLogMessage);
        }

        public IIsmModel ReadRepository(string repositoryPath, string filterDllPath, string filterClassName, string filterInitializer)
        {
            var model = Repository.Read(LocalPath(repositoryPath), this);
            if (!String.IsNullOrEmpty(filterDllPath))
                Filter(model, filterDllPath, filterClassName, filterInitializer);
            return model;
        }

        public IIsmModel ReadRepositoryWithoutUi(string repositoryPath, string filterDllPath, string filterClassName, string filterInitializer)
        {
            return ReadRepository(repositoryPath, filterDllPath, filterClassName, filterInitializer);
        }

        /// <summary>
        /// There is no user interface here, so this reads as ReadRepository does.
        /// </summary>
        public IIsmModel ReadRepositoryWithUi(string repositoryPath, string filterDllPath, string filterClassName, string filterInitializer, string applicationModelId)
        {
            return ReadRepository(repositoryPath, filterDllPath, filterClassName, filterInitializer);
        }

        /// <summary>
        /// Loads the filter class from its DLL, initializes it and lets it filter the model. The filter may
        /// set its own api units; the caller's units are restored afterwards.
        /// </summary>
        void Filter(Model model, string filterDllPath, string filterClassName, string filterInitializer)
        {
            Assembly assembly = Assembly.LoadFrom(LocalPath(filterDllPath));
            var filter = (IIsmModelFilter)Activator.CreateInstance(assembly.GetType(filterClassName, true));
            filter.Initialize(filterInitializer);
            var units = new[] { (object)Units.Length, Units.Force, Units.Mass, Units.Angle, Units.Temperature };
            try
            {
                filter.FilterModel(this, model);
            }
            finally
            {
                SetApiUnits((IsmLengthUnit)units[0], (IsmForceUnit)units[1], (IsmMassUnit)units[2], (IsmAngleUnit)units[3], (IsmTemperatureUnit)units[4]);
            }
        }

        /// <summary>
        /// Paths may be given in Windows form; elsewhere the backslashes become the local separator.
        /// </summary>
        static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '\\' ? path : path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
