using System;
using System.IO;
using Melrivo.Core.Common;
using Melrivo.Reposit.Contract;
using Melrivo.Reposit.InMemory;
using Melrivo.Reposit.LiteDB;

// LiteDB's shared BsonMapper is not safe to fill from parallel tests; the programs run one
// store on one thread, and so do the tests.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Melrivo.Tests
{
    /// <summary>
    /// Repositories as the programs make them: a LiteDB store in a fresh temporary folder, or the
    /// in-memory one, seeded by SystemDataBuilder as at first start.
    /// </summary>
    public static class RepoFixture
    {
        public static string NewTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "melrivo-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static IPrirevelReposit NewLiteDB(bool seed = true)
        {
            IPrirevelReposit repo = new PrirevelRepositLiteDB(Path.Combine(NewTempFolder(), "melrivo.ltdb"));
            repo.Create();
            if (seed)
                new SystemDataBuilder(repo).Build();
            return repo;
        }

        public static IPrirevelReposit NewInMemory(bool seed = true)
        {
            IPrirevelReposit repo = new PrirevelRepositInMemory();
            repo.Create();
            if (seed)
                new SystemDataBuilder(repo).Build();
            return repo;
        }

        public static IPrirevelReposit New(string kind)
        {
            return kind == "LiteDB" ? NewLiteDB() : NewInMemory();
        }
    }
}
