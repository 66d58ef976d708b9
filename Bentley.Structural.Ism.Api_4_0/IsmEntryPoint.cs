using System;
using System.Globalization;
using System.Reflection;   
using Microsoft.Win32;


namespace Bentley.Structural.Ism.Api_4_0
{
    /// <summary>
    /// Static entry point: one implementation assembly and one IIsmApi are shared by every caller
    /// in the process, and all access to them goes through s_lock.
    /// </summary>
    public static class IsmEntryPoint
    {
        //
        // This file contains an example entry point to the ISM API.
        // It can be used and must exist in every managed ISM application,
        // but this is not required for other managed code that component developers
        // write, although it can be used as a model for API access.
        //

        public static int ApiMajorVersion { get { return 4; } }
        /// <summary>
        /// Together with ApiMajorVersion this forms the 4.0 pair passed to GetInterface. The
        /// installed implementation decides whether it can serve that version.
        /// </summary>
        public static int ApiMinorVersion { get { return 0; } }

        /// <summary>
        /// Only used to pick the registry lookup and to reject unknown pointer sizes.
        /// </summary>
        enum ProcessArchitecture : short
        {
            Undefined = 0,
            x86 = 1,
            x64 = 2,
        }

        //
        // This private static method determines the process execution architecture.
        // This capability is provided in .NET 4.0 using RuntimeEnvironment methods,
        // but IntPtr is used instead to ensure API compilation with .NET 3.5
        // as well as .NET 4.0
        //
        static ProcessArchitecture GetCurrentProcessArchitecture()
        {
            // A pointer size of 4 bytes means a 32-bit process, and 8 bytes means a 64-bit
            // process.
            if (IntPtr.Size == 4)
                return ProcessArchitecture.x86;
            if (IntPtr.Size == 8)
                return ProcessArchitecture.x64;

            // Any other pointer size yields Undefined. Every caller turns that into an exception
            // rather than guessing a registry view.
            return ProcessArchitecture.Undefined;
        }

        //
        // The lock that is obeyed while checking for and creating 
        // the IIsmApi implementation
        //
        static Object s_lock = new Object();

        //
        // The cached IIsmApi - one for all API consumers in this 
        // application
        //
        static IIsmApi s_cachedApi;

        //
        // The one-time initialization flag - one for all API consumers
        // in this application
        //
        static bool s_initializationSuccessful;

        //
        //  The following three fields hold the memoized functionality 
        //  interfaces into the implementation (.NET Assembly).
        //
        static System.Reflection.Assembly s_implementationAssembly;
        static Type s_ismEntryPointType;
        static MethodInfo s_getInterfaceMethod;


        //
        // This static method ensures that the interface to the implementation
        // .NET assembly has been initialized. It's safe to call
        // this method multiple time. Any exceptions encountered during the apparent initialization
        // will be returned to the caller directly (and are NOT cached).
        //
        static void EnsureInitialized()
        {
            ProcessArchitecture processArch;
            String assemblyFile;

            // Concurrent callers block here, so only one thread loads the assembly. Later threads
            // see the success flag and return.
            lock (s_lock)
            {
                // The flag is set only after every step succeeds. A failed attempt leaves it
                // false, so the next call retries from scratch instead of caching the error.
                if (s_initializationSuccessful)
                    return;
                try
                {
                    processArch = GetCurrentProcessArchitecture();
                    if (processArch == ProcessArchitecture.Undefined)
                        throw new Exception("Unsupported process architecture detected");

                    // The path comes from the environment override or the registry. A null result
                    // means nothing is installed for this process architecture.
                    assemblyFile = GetEntryPointAssemblyPath(processArch);
                    if (assemblyFile == null)
                        throw new Exception("Failed to find ISM implementation. Please, check if supported version of Structural Synchronizer is installed.");

                    try
                    {
                        // LoadFile loads the exact file named. Any load failure is rewrapped so
                        // the message carries the path that was tried.
                        s_implementationAssembly = System.Reflection.Assembly.LoadFile(assemblyFile);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Could not load file \"" + assemblyFile + "\"", ex);
                    }

                    // Passing true makes a missing type throw here instead of returning null.
                    s_ismEntryPointType = s_implementationAssembly.GetType("Bentley.Structural.Ism.EntryPoint_1_0.IsmEntryPoint", true);
                    // GetMethod can return null. ValidateMethod below repeats the lookup and
                    // reports that case by name.
                    s_getInterfaceMethod = s_ismEntryPointType.GetMethod("GetInterface");

                    // Both of these exceptions will cause the entry level call getIsmApi to return
                    // a failure.
                    ValidateMethod(
                        s_ismEntryPointType, "GetInterface",
                        new string[] { "interfaceName", "majorVersionNumber", "minorVersionNumber" },
                        new Type[] { typeof(string), typeof(int), typeof(int) },
                        new ParameterAttributes[] { ParameterAttributes.None, ParameterAttributes.None, ParameterAttributes.None },
                        typeof(Object));
                }
                catch (Exception)
                {
                    // A bare throw keeps the original stack trace. The success flag stays false,
                    // so the failure is not remembered.
                    throw;
                }

                // Reached only after the type, the method and its signature have all been found
                // and checked.
                s_initializationSuccessful = true;
            } // lock (s_lock)
        } // EnsureInitialized

        //
        // This static validation method checks the signature of a static method, which simulates 
        // method compatibility checks that can be done by lower level languages. 
        //
        static void ValidateMethod(
            Type type, string methodName,
            string[] paramNames, Type[] paramTypes, ParameterAttributes[] paramAttributes,
            Type returnType)
        {
            // The lookup is by name only, so the signature is checked field by field below.
            MethodInfo methodInfo = type.GetMethod(methodName);
            if (methodInfo == null)
                throw new Exception("Method \"" + methodName + "\" does not exist for type \"" + type.Name + "\"");

            System.Reflection.MethodAttributes methodAttributes = methodInfo.Attributes;
            // Attributes is a flag set, so each required flag is tested with a bitwise AND.
            if (0 == (methodAttributes & System.Reflection.MethodAttributes.Public))
                throw new Exception("Method \"" + methodName + "\" is not public");
            if (0 == (methodAttributes & System.Reflection.MethodAttributes.Static))
                throw new Exception("Method \"" + methodName + "\" is not static");

            System.Reflection.ParameterInfo[] methodParams = methodInfo.GetParameters();
            // The counts must agree before the loop, because the loop indexes both arrays with the
            // same i.
            if (methodParams.Length != paramNames.Length)
                throw new Exception("Method \"" + methodName + "\" does not have " +
                    paramNames.Length.ToString(CultureInfo.CurrentCulture) + " parameters");

            for (int i = 0; i < paramNames.Length; i++)
            {
                System.Reflection.ParameterInfo p = methodParams[i];

                // Names are compared exactly, including case. A renamed parameter in the
                // implementation fails validation even if the types match.
                if (!p.Name.Equals(paramNames[i]))
                    throw new Exception("Method \"" + methodName + "\" parameter name mis-match: \"" +
                        paramNames[i] + "\" vs. \"" + p.Name + "\"");
                if (!p.ParameterType.Equals(paramTypes[i]))
                    throw new Exception("Method \"" + methodName + "\" parameter type mis-match: \"" +
                        paramTypes[i].ToString() + "\" vs. \"" + p.ParameterType.ToString() + "\"");
                // Every expected attribute is None, so a ref, out or optional parameter is
                // rejected.
                if (!p.Attributes.Equals(paramAttributes[i]))
                    throw new Exception("Method \"" + methodName + "\" parameter attribute mis-match: \"" +
                        paramAttributes[i].ToString() + "\" vs. \"" + p.Attributes.ToString() + "\"");
            } // for i

            ParameterInfo returnParam = methodInfo.ReturnParameter;
            if (returnParam == null && returnType != null)
                throw new Exception("Method \"" + methodName + "\" missing return parameter");
            if (returnParam != null && returnType == null)
                throw new Exception("Method \"" + methodName + "\" no return parameter expected (one found)");

            if (!returnParam.ParameterType.Equals(returnType))
                throw new Exception("Method \"" + methodName + "\" return type mis-match: \"" +
                    returnType.ToString() + "\" vs. \"" + returnParam.ParameterType.ToString() + "\"");
        } // ValidateMethod


        //
        // This is the primary touch point for internal reference to the implementation
        public static Boolean IsIsmInstalled()
        {
            // An unknown architecture throws here rather than reporting false.
            ProcessArchitecture processArch = GetCurrentProcessArchitecture();
            if (processArch == ProcessArchitecture.Undefined)
                throw new Exception("Unsupported process architecture detected");

            // Only checks that a path string can be found. The file is neither loaded nor
            // verified, so true does not guarantee that GetIsmApi will succeed.
            return (GetEntryPointAssemblyPath(processArch) != null);
        } // IsIsmInstalled


        //
        // This is another primary touch point for internal reference to the implementation
        public static void CheckIsmInstallation()
        {
            // Performs the full load and validation and reports problems as exceptions, without
            // creating the IIsmApi instance.
            EnsureInitialized();
        }

        //
        // This is the way that the API entry point is obtained.
        // If there's a problem, an exception is thrown,
        // otherwise it will be an instance of the class that
        // implements the IIsmApi interface
        public static IIsmApi GetIsmApi()
        {
            // Taking the lock means a caller either waits for a background startup already running
            // or creates the api itself. Either way, the cached instance is returned.
            lock (s_lock)
            {
                InternalGetIsmApi();
                return s_cachedApi;
            } // lock (s_lock)
        } // ism entry point

        public static void BackgroundStartup(string applicationName)
        {
            // Returns at once; the startup work runs on a thread-pool thread.
            System.Threading.ThreadPool.QueueUserWorkItem(InternalBackgroundStartup, applicationName);
        }

        private static void InternalBackgroundStartup(Object state)
        {
            String applicationName;
            // The lock is held through SetApplicationName and BuildCaches, so a concurrent
            // GetIsmApi waits until the caches are built.
            lock (s_lock)
            {
                try
                {
                    applicationName = (String)state;
                    // The application name and cache build apply only when this call creates the
                    // api. If GetIsmApi ran first, both steps are skipped.
                    if (s_cachedApi == null)
                    {
                        InternalGetIsmApi();
                        s_cachedApi.SetApplicationName(applicationName);
                        s_cachedApi.BuildCaches();
                    }
                }
                catch (Exception)
                {
                }
            } // lock (s_lock)
        } // InternalBackgroundStartup


        /// <summary>
        /// Callers must already hold s_lock. Once an instance is cached, this returns immediately.
        /// </summary>
        private static void InternalGetIsmApi()
        {
            if (s_cachedApi != null)
                return;

            EnsureInitialized();
            const string interfaceName = "IIsmApi";
            // The argument order matches the signature checked in EnsureInitialized: name, major
            // version, minor version.
            object[] parms = new object[] { interfaceName, ApiMajorVersion, ApiMinorVersion };

            try
            {
                // GetInterface is validated as static, so the target object is null.
                Object newImp = s_getInterfaceMethod.Invoke(null, parms);
                try
                {
                    // The cast fails when the returned object does not implement this assembly's
                    // IIsmApi type.
                    s_cachedApi = (IIsmApi)newImp;
                }
                catch (Exception castException)
                {
                    throw new Exception("Error casting to IIsmApi - probably a version mis-match between Ism.Api.dll and the installed version", castException);
                }
            }
            catch (TargetInvocationException tie)
            {
                // Reflection wraps the callee's exception. Unwrapping stops at the first exception
                // that is not a TargetInvocationException. Example: TIE(TIE(IOException)) rethrows
                // the IOException.
                Exception ex = tie;
                while (ex.InnerException != null)
                {
                    if (!(ex.InnerException is TargetInvocationException))
                    {
                        throw ex.InnerException;
                    }
                    ex = ex.InnerException;
                }
                throw ex;
            }
        } // InternalGetIsmApi

        static string GetEntryPointAssemblyPath(ProcessArchitecture processArch)
        {
            // Allow manual override - just for simplicity of testing
            String assemblyFile = Environment.GetEnvironmentVariable("ISM_ENTRYPOINT_PATH_4_0");
            // The environment variable wins over the registry whenever it is set, even if it is
            // set to an empty string.
            if (assemblyFile != null)
                return assemblyFile;

            // Registry.GetValue returns null when the key or value is missing. The "as String"
            // cast also turns a value of any other type into null.
            assemblyFile = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Bentley\ISM", "IsmEntryPointPath_4_0", null) as String;
            // A 64-bit process also checks the Wow6432Node view of the key when the native view
            // has no value.
            if (assemblyFile == null && processArch == ProcessArchitecture.x64)
                assemblyFile = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Bentley\ISM", "IsmEntryPointPath_4_0", null) as String;

            return assemblyFile;
        }
    }
}
