using System;
using System.IO;
using Xunit;

// Die Tests wechseln das Arbeitsverzeichnis des Prozesses und laufen darum nacheinander.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Miniwebradioplayer.Tests
{
    /// <summary>
    /// Jeder Test läuft in einem eigenen leeren Arbeitsordner, wie der Player in seinem Programmordner.
    /// </summary>
    public abstract class Arbeitsordner : IDisposable
    {
        private readonly string vorheriger_Ordner = Environment.CurrentDirectory;
        protected readonly string Ordner = Path.Combine(Path.GetTempPath(), "mwp-tests-" + Guid.NewGuid().ToString("N"));

        protected Arbeitsordner()
        {
            Directory.CreateDirectory(Ordner);
            Environment.CurrentDirectory = Ordner;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = vorheriger_Ordner;
            Directory.Delete(Ordner, true);
        }
    }
}
