// Stand-in of Forms' Android store of Application.Properties: a file in the app's data folder
// (LORDEREL_DATA, else the user's local application data), kept with the DataContractSerializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    class Deserializer : IDeserializer
    {
        static string Folder => Environment.GetEnvironmentVariable("LORDEREL_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LORDEREL");

        static string PropertiesFile => Path.Combine(Folder, "PropertyStore.forms");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(PropertiesFile))
                return Task.FromResult<IDictionary<string, object>>(null);
            // A file that cannot be read as the dictionary throws here, whereas the Forms class
            // catches that and returns null.
            using (var stream = File.OpenRead(PropertiesFile))
                return Task.FromResult((IDictionary<string, object>)new DataContractSerializer(typeof(Dictionary<string, object>)).ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(Folder);
            using (var stream = File.Create(PropertiesFile))
                new DataContractSerializer(typeof(Dictionary<string, object>)).WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }
}
