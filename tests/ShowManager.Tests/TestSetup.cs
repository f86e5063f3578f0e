using System;
using System.IO;
using System.Runtime.CompilerServices;
using AutoMapper;
using ShowManager.Client.Mappings;
using Xunit;

// The tests share the program's settings and data folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShowManager.Tests
{
    /// <summary>
    /// Runs before any test: the program's data folder goes to a fresh temporary folder, the
    /// configuration is this assembly's App.config, and the contract maps are set up (the view
    /// model maps name WPF types, which do not load here).
    /// </summary>
    internal static class TestSetup
    {
        public static string DataHome { get; private set; }

        [ModuleInitializer]
        internal static void Initialize()
        {
            DataHome = Path.Combine(Path.GetTempPath(), "ShowManagerTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", DataHome);
            AppContext.SetData("APP_CONFIG_FILE", Path.Combine(AppContext.BaseDirectory, "ShowManager.Tests.dll.config"));
            Mapper.Initialize(cfg =>
            {
                ContractMappings.KeepPublicSourceExtensionMethods(cfg);
                cfg.AddProfile<ContractMappingProfile>();
            });
        }
    }
}
