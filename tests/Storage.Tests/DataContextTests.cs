/*
 * Tests a generic storage context over a LiteDB file in a new temp folder for each test instance.
 * The constructor sets the connection string, the first test runs add, update, soft remove and
 * hard delete against it, and Dispose deletes the folder. The second test checks how connection
 * strings are built.
 */
using System;
using System.IO;
using Storage.Contexts;
using Storage.Models;
using Xunit;

namespace Storage.Tests
{
    public class Category : StorageEntity
    {
        public string Name { get; set; }
    }

    public class DataContextTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each test instance its own folder, because xUnit builds a new instance
        /// for every test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "StorageTests-" + Guid.NewGuid());

        public DataContextTests()
        {
            // The contexts below get no location, so this call is what points them at store.db in
            // _folder.
            Constants.CreateConnectionString(Path.Combine(_folder, "store.db"), LiteDbConnectionMode.Direct);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void InsertFindUpdateSoftRemoveAndDelete()
        {
            var context = new DataContext<Category>();
            var item = new Category { Name = "first" };

            context.Add(item);
            // The replacement sets IsRemoved, but the next asserts show that Update takes the new
            // Name and keeps the stored IsRemoved false.
            context.Update(item.Id, new Category { Id = item.Id, Name = "renamed", IsRemoved = true });
            Assert.Equal("renamed", context.Get(item.Id).Name);
            Assert.False(context.Get(item.Id).IsRemoved);

            // Remove is soft: the record stays readable through Get, now with IsRemoved set.
            context.Remove(item.Id);
            Assert.True(context.Get(item.Id).IsRemoved);
            // GetMany skips the random id that has no record and still returns the soft-removed
            // one, so the count is one.
            Assert.Single(context.GetMany(new[] { item.Id, Guid.NewGuid() }));

            context.Delete(item.Id);
            Assert.Null(context.Get(item.Id));
            Assert.Empty(context.GetAll());
        }

        [Fact]
        public void ConnectionStringNeedsALocation()
        {
            // An empty location fails with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => Constants.GetConnectionString("", LiteDbConnectionMode.Shared));
            Assert.EndsWith("Connection=shared", Constants.GetConnectionString(Path.Combine(_folder, "x.db"), LiteDbConnectionMode.Shared));
            // A bare file name is a file in the current folder.
            Assert.StartsWith("Filename=store.db;", Constants.GetConnectionString("store.db", LiteDbConnectionMode.Shared));
        }
    }
}
