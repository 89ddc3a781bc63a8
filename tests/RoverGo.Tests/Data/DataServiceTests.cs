/*
 * Runs the data services against real SQLite files in a fresh persistent data folder.
 * CopyConfigurationDb starts LocalDatabaseInitializer on a Coroutiner and steps one frame, which
 * puts the shipped configuration database in place before DivisionDataService reads divisions from
 * it. PlayerDataService uses DivisionDataService to turn stored division ids back into full
 * divisions. DriveDataService keeps drive snapshots by division id in the user database. The last
 * test checks that the user database needs the key from DatabaseKeyProvider, and that an existing
 * plaintext file is read instead.
 */
using System;
using System.IO;
using System.Linq;
using RoverGo.App.Shared.Coroutines;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Drives;
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.Common;
using RoverGo.Infrastructure.DataAccess.Divisions;
using RoverGo.Infrastructure.DataAccess.Drives;
using RoverGo.Infrastructure.DataAccess.Players;
using RoverGo.Infrastructure.DataAccess.SQLite;
using RoverGo.UI.Common;
using UnityEngine;
using Xunit;

namespace RoverGo.Tests.Data
{
    public class DataServiceTests : TempFolder
    {
        /// <summary>
        /// One provider gives every service in a test the same paths, inside the temporary folder
        /// that the base class sets as persistent data path.
        /// </summary>
        private readonly DatabasePathProvider _paths;

        public DataServiceTests()
        {
            _paths = new DatabasePathProvider();
        }

        /// <summary>
        /// Steps a single 0.02-second frame so that the started coroutine copies the configuration
        /// database before the test reads it.
        /// </summary>
        private void CopyConfigurationDb()
        {
            ICoroutiner coroutiner = new GameObject().AddComponent<Coroutiner>();
            coroutiner.StartCoroutine(new LocalDatabaseInitializer(_paths).InitializeLocalDatabases());
            EngineHost.Frame(0.02f);
        }

        [Theory]
        [InlineData(RuntimePlatform.LinuxPlayer)]
        [InlineData(RuntimePlatform.Android)]
        public void ShippedConfigurationReplacesAnOlderCopyAndGivesTheDivisions(RuntimePlatform platform)
        {
            // Puts a stale file where the copy goes, so the byte comparison below shows that it is
            // replaced, not kept.
            File.WriteAllText(_paths.ConfigurationDbPath, "an older copy");
            // Each data row runs the same copy under a different Application.platform value, and
            // both must give the same result.
            Application.platform = platform;

            CopyConfigurationDb();
            var service = new DivisionDataService(_paths);
            var divisions = service.GetAllLocalDivisions();

            Assert.Equal(File.ReadAllBytes(_paths.SourcePathOfConfigurationDb), File.ReadAllBytes(_paths.ConfigurationDbPath));
            Assert.Equal(new[] {"Rookie", "Pro", "Champion"}, divisions.Select(d => d.Name));
            // Divisions read from configuration have ActiveMissionId -1, which the Division tests
            // treat as no active mission.
            Assert.All(divisions, d => Assert.Equal(-1, d.ActiveMissionId));
            Assert.Equal(new[] {1, 2}, divisions[0].Missions.Select(m => m.Id));
            Assert.Equal(MissionTaskTypeConfiguration.MissionTaskType.GoalReached | MissionTaskTypeConfiguration.MissionTaskType.TimeLimit,
                divisions[0].Missions[1].TaskTypesConf.TaskTypes);
            Assert.Equal(30f, divisions[0].Missions[1].TimeLimitInSeconds);
            var pro = service.GetLocalDivision(2);
            Assert.Equal(500, pro.PractiseModePrice);
            // In the Pro configuration, second place with three opponents earns 400.
            Assert.Equal(400, pro.RewardConfiguration.GetRewardForRanking(2, 3));
            Assert.Equal(new[] {3, 4}, pro.Missions.Select(m => m.Id));
            Assert.Equal(-1, pro.ActiveMissionId);
            // An id with no row gives null rather than throwing.
            Assert.Null(service.GetLocalDivision(99));
        }

        [Fact]
        public void SavedPlayerComesBackWithItsStateAndStaysOneRow()
        {
            CopyConfigurationDb();
            var divisions = new DivisionDataService(_paths).GetAllLocalDivisions();
            var service = new PlayerDataService(_paths, new DivisionDataService(_paths));
            var player = new Player
            {
                Id = 7, Name = "Ada", Division = divisions[1], Money = new Money(1234), Stars = 5, RemainingRacesInCurrentShare = 12,
                Ranking = 3, RelativeRanking = 0.75, HasEarnedMoneyFromRace = true, UpgradingStatus = new UpgradingStatus(),
                AlreadyPractisedDivisions = {divisions[2]}
            };
            player.UpgradingStatus.SetLevelOfUpgradeType(6, 2);
            player.SetPractiseDivisions(new[] {divisions[0], divisions[2]});

            Assert.False(service.PlayerIsCreated());
            // The two saves, with a changed star count, must leave one row, checked at the end,
            // and loading must return the second value of 6.
            service.SavePlayer(player);
            player.Stars = 6;
            service.SavePlayer(player);
            var loaded = service.GetPlayer();

            Assert.True(service.PlayerIsCreated());
            Assert.Equal(7, loaded.Id);
            Assert.Equal("Ada", loaded.Name);
            // The loaded division is rebuilt from configuration by its id, so its name comes back
            // as Pro.
            Assert.Equal("Pro", loaded.Division.Name);
            Assert.Equal(new Money(1234), loaded.Money);
            Assert.Equal(6, loaded.Stars);
            Assert.Equal(12, loaded.RemainingRacesInCurrentShare);
            Assert.Equal(3, loaded.Ranking);
            Assert.Equal(0.75, loaded.RelativeRanking);
            Assert.True(loaded.HasEarnedMoneyFromRace);
            Assert.Equal(2, loaded.UpgradingStatus.GetLevelOfUpgradeType(6));
            Assert.Equal(new[] {"Rookie", "Champion"}, loaded.PractiseDivisions.Select(d => d.Name));
            Assert.Equal(new[] {"Champion"}, loaded.AlreadyPractisedDivisions.Select(d => d.Name));
            using (var connection = new SQLiteConnection(_paths.UserDataDbPath))
            {
                // The user database is opened with the key before reading; the last test shows
                // that reading fails without it.
                connection.Key(DatabaseKeyProvider.DatabaseKey);
                Assert.Single(connection.Table<SaveablePlayer>());
            }
        }

        [Fact]
        public void PlayerSavedWithoutUpgradingStatusLoadsWithAnEmptyOne()
        {
            // The service is created before the configuration copy, so building it does not need
            // that database yet.
            var service = new PlayerDataService(_paths, new DivisionDataService(_paths));
            CopyConfigurationDb();
            // The division carries only Id 3, and the loaded one gets its name, Champion, from
            // configuration. No UpgradingStatus is set, so loading gives an empty one whose levels
            // read 0.
            var player = new Player {Division = new Division {Id = 3}, Money = Money.Zero};
            player.SetPractiseDivisions(new Division[0]);

            service.SavePlayer(player);
            var loaded = service.GetPlayer();

            Assert.Equal(0, loaded.UpgradingStatus.GetLevelOfUpgradeType(0));
            Assert.Empty(loaded.PractiseDivisions);
            Assert.Equal("Champion", loaded.Division.Name);
        }

        [Fact]
        public void DriveTransformsComeBackForTheirDivisionOnly()
        {
            var service = new DriveDataService(_paths);
            var first = new Division {Id = 1};
            // Before anything is saved, the division has no transforms and an empty list comes
            // back.
            Assert.Empty(service.GetTransformsOfBestDriveOfPlayer(first));
            var drive = new Drive();
            drive.Transforms.Add(new TransformSnapshot {X = 1, Y = 2, ZRotation = 30, SecondsFromStart = 0.5});
            drive.Transforms.Add(new TransformSnapshot {X = 3, Y = 4, ZRotation = 60, SecondsFromStart = 1});

            service.SaveTransformsOfDrive(drive, first);
            // Saving the same drive twice leaves two snapshots, not four, so each save replaces
            // the division's earlier transforms.
            service.SaveTransformsOfDrive(drive, first);

            // A new service instance reads back from the file, not from state held by the first
            // instance.
            var transforms = new DriveDataService(_paths).GetTransformsOfBestDriveOfPlayer(first);
            Assert.Equal(new[] {0.5, 1}, transforms.Select(t => t.SecondsFromStart));
            Assert.Equal(new[] {3.0, 4, 60}, new[] {transforms[1].X, transforms[1].Y, transforms[1].ZRotation});
            Assert.Empty(service.GetTransformsOfBestDriveOfPlayer(new Division {Id = 2}));
        }

        [Fact]
        public void UserDatabaseIsEncryptedUnlessAPlaintextOneIsThere()
        {
            new DriveDataService(_paths).SaveTransformsOfDrive(new Drive {Transforms = {new TransformSnapshot()}}, new Division {Id = 1});
            var encrypted = _paths.UserDataDbPath;

            Assert.EndsWith("EncryptedUserDataDb.sqlite", encrypted);
            using (var withoutKey = new SQLiteConnection(encrypted))
            {
                // Opening the encrypted file without the key fails on the first read.
                Assert.ThrowsAny<Exception>(() => withoutKey.Table<TransformSnapshotWithDivisionId>().ToList());
            }

            // Creates an unencrypted UserDataDb.sqlite in the data folder with a row for division
            // 4; once it exists, the services use it in place of the encrypted file.
            using (var plaintext = new SQLiteConnection(Path + "/UserDataDb.sqlite"))
            {
                plaintext.CreateTable<TransformSnapshotWithDivisionId>();
                plaintext.Insert(new TransformSnapshotWithDivisionId {DivisionId = 4, X = 9});
            }

            Assert.True(_paths.PlainTextUserDataDbExists);
            var transforms = new DriveDataService(_paths).GetTransformsOfBestDriveOfPlayer(new Division {Id = 4});
            // Only the plaintext row for division 4 can give X = 9, so the service read from that
            // file.
            Assert.Equal(9, Assert.Single(transforms).X);
        }
    }
}
