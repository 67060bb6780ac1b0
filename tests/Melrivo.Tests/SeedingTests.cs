using System.Linq;
using Melrivo.Core.Common;
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using Melrivo.Reposit.LiteDB;
using Xunit;
using static Melrivo.DataModel.DataModelDef;

namespace Melrivo.Tests
{
    public class SeedingTests
    {
        private static void AssertSeeded(IPrirevelReposit repo)
        {
            Assert.Equal(new[] { "de-DE", "en-GB", "en-US", "fr-FR" }, repo.SettingsMgr.ListLanguageCode().Select(lc => lc.Code).OrderBy(c => c));
            Assert.NotNull(repo.SettingsMgr.GetLanguageCodeNotSet());
            Assert.NotNull(repo.ModelsMgr.FindScreenModelByName(ScreenModelType.BuiltIn_Standard.ToString()));
            Assert.Equal(4, repo.ModelsMgr.GetListScreenChainModel().Count());
            Assert.Equal(2, repo.ModelsMgr.GetListStepModel().Count());
            Assert.Equal(2, repo.ModelsMgr.FindStepModelByName(StepModelType.BuiltIn_2Col_Left_SmallRight.ToString()).ListStepItemPlace.Count);
        }

        [Fact]
        public void LiteDB_store_is_seeded_and_read_back_after_reopening()
        {
            string file = System.IO.Path.Combine(RepoFixture.NewTempFolder(), "melrivo.ltdb");
            var repo = new PrirevelRepositLiteDB(file);
            Assert.True(repo.Create());
            new SystemDataBuilder(repo).Build();
            Assert.True(repo.Close());

            var reopened = new PrirevelRepositLiteDB(file);
            Assert.True(reopened.IsCreated);
            Assert.True(reopened.Open());
            AssertSeeded(reopened);
            reopened.Close();
        }

        [Fact]
        public void InMemory_store_is_seeded()
        {
            AssertSeeded(RepoFixture.NewInMemory());
        }
    }
}
