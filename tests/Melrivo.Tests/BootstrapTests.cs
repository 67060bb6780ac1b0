/*
 * Starts AppBootstrap twice on the same fresh folder. The first start creates and seeds the store,
 * and the second only opens it. A store path already taken by a directory, or by a file that is
 * not a store, makes Start throw an exception that names the path. Each repository is closed
 * before the folder is started again.
 */
using System;
using System.IO;
using System.Linq;
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;
using Melrivo.Reposit.LiteDB;
using Melrivo.UI.common;
using Xunit;

namespace Melrivo.Tests
{
    public class BootstrapTests
    {
        [Fact]
        public void First_start_creates_and_seeds_the_store_and_a_second_start_opens_it()
        {
            string folder = RepoFixture.NewTempFolder();
            var first = new AppBootstrap(folder);
            first.Start(out IPrirevelReposit repo);
            Assert.True(first.RepositoryCreated);
            Assert.True(repo.IsCreated);
            // Seeding puts four language codes in the store.
            Assert.Equal(4, repo.SettingsMgr.ListLanguageCode().Count());
            ((PrirevelRepositLiteDB)repo).Close();

            var second = new AppBootstrap(folder);
            second.Start(out IPrirevelReposit reopened);
            Assert.False(second.RepositoryCreated);
            Assert.Equal(4, reopened.SettingsMgr.ListLanguageCode().Count());
            // The reopened store also holds four screen chain models.
            Assert.Equal(4, reopened.ModelsMgr.GetListScreenChainModel().Count());
            ((PrirevelRepositLiteDB)reopened).Close();
        }

        [Fact]
        public void A_store_that_cannot_be_created_or_opened_stops_the_start()
        {
            // The store's path as AppDataMgr joins it.
            string folder = RepoFixture.NewTempFolder();
            string store = folder + @"\" + DataModelDef.AppDataFolderName + @"\" + DataModelDef.DataBaseName;
            // A directory sits where the store file should go, so creating the store fails.
            Directory.CreateDirectory(store);
            var boot = new AppBootstrap(folder);
            Assert.Equal("The repository could not be created: " + store, Assert.Throws<Exception>(() => boot.Start(out _)).Message);
            Assert.False(boot.RepositoryCreated);

            Directory.Delete(store);
            // The file now exists, so the start tries to open it instead of creating it, and
            // opening fails.
            File.WriteAllBytes(store, new byte[16384]);
            Assert.Equal("The repository could not be opened: " + store, Assert.Throws<Exception>(() => new AppBootstrap(folder).Start(out _)).Message);
        }
    }
}
