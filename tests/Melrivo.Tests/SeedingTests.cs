/*
 * Checks what SystemDataBuilder and the sample builders leave in a new store: languages, built-in
 * models and the sample application. The LiteDB case closes and reopens the file so the values are
 * read back from disk, and the in-memory case checks the same values on the live store.
 */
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
            // The codes are sorted before comparing, so the check does not depend on the order in
            // which the store returns them.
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
            // The store is made directly, not through RepoFixture, so the test keeps the file path
            // and can open the same file again.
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
        public void First_start_adds_the_sample_application_for_the_launcher_and_for_the_editor()
        {
            // The launcher adds the sample through CreateContent and the editor through
            // SampleWorld; the loop checks that both give the same application.
            var launcherRepo = RepoFixture.NewLiteDB();
            new Melrivo.Core.Common.DEV.DEVContentBuilder(launcherRepo).CreateContent();
            var editor = new SampleWorld(RepoFixture.NewLiteDB());
            Assert.Single(editor.Repo.EditMgr.GetListEditApplication(editor.Project));

            foreach (var repo in new[] { launcherRepo, editor.Repo })
            {
                var app = repo.BinMgr.GetListApplication().Single();
                Assert.Equal("My App", app.Name);
                // Screens are sorted by Order: the first holds two steps and the second holds one.
                var screens = repo.BinMgr.GetLastApplicationRev(app).ListScreenInAppRev.OrderBy(s => s.Order).Select(s => repo.BinMgr.FindScreenById(s.ScreenId)).ToList();
                Assert.Equal(new[] { "start", "screen #2" }, screens.Select(s => s.Name));
                Assert.Equal(new[] { 2, 1 }, screens.Select(s => s.ListStepInScreen.Count));
                Assert.Equal(3, repo.BinMgr.FindDataTableByName(app, "OuiNonSaisPas").ListRowId.Count);
                Assert.Equal(3, repo.BinMgr.GetListTextCode(app).Count());
            }
        }

        [Fact]
        public void InMemory_store_is_seeded()
        {
            AssertSeeded(RepoFixture.NewInMemory());
        }
    }
}
