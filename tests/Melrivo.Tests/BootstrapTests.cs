using System.Linq;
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
            Assert.Equal(4, repo.SettingsMgr.ListLanguageCode().Count());
            ((PrirevelRepositLiteDB)repo).Close();

            var second = new AppBootstrap(folder);
            second.Start(out IPrirevelReposit reopened);
            Assert.False(second.RepositoryCreated);
            Assert.Equal(4, reopened.SettingsMgr.ListLanguageCode().Count());
            Assert.Equal(4, reopened.ModelsMgr.GetListScreenChainModel().Count());
            ((PrirevelRepositLiteDB)reopened).Close();
        }
    }
}
