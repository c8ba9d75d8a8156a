/*
 * Tests DpofWriter and LMDpofWriter against a new temporary folder for each test. A writer made
 * for a root folder sets up a working folder for one order, numbered by the caller or after the
 * highest existing order. AddImage copies, moves or only lists images under its IMAGE folder, and
 * each call adds a job. Write needs a Header, writes MISC/AUTPRINT.MRK and leaves the result in
 * OrderFolderPath, after which the writer refuses changes. The static helpers remove working
 * folders and orders older than a date.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DpofLibrary;
using Xunit;

namespace PrireMex.Tests
{
    public class DpofWriterTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, created by the constructor and deleted with all its
        /// contents by Dispose, so tests never see each other's order folders.
        /// </summary>
        private readonly string _root;

        public DpofWriterTests()
        {
            _root = Path.Combine(Path.GetTempPath(), "dpof-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Parent folders are created first, so names such as sub/b.jpg work. The content lets
        /// tests tell copies of same-named files apart.
        /// </summary>
        private string MakeImage(string name, string content = "jpeg")
        {
            var path = Path.Combine(_root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        private static DpofJobSection Job(string path)
        {
            return new DpofJobSection { ProductID = 1, PrintType = "STD", Quantity = 2, Format = "EXIF2 -J", OriginalImagePath = path };
        }

        private static DpofHeaderSection Header()
        {
            return new DpofHeaderSection { Revision = "01.10", Creater = "PrireMex", CreaterVersion = "1.00", DateTime = new DateTime(2026, 12, 13, 10, 20, 30), PrintChannel = 1 };
        }

        [Fact]
        public void WriteCreatesOrderFolderWithMarkerAndImage()
        {
            var orders = Path.Combine(_root, "orders");
            Directory.CreateDirectory(orders);
            // No order number is given here, so the writer picks the next free one in orders.
            var writer = new LMDpofWriter(orders, null);
            var added = writer.AddImage(Job(MakeImage("a.jpg")));
            writer.Header = Header();

            Assert.True(writer.Write());

            // The returned path points into the working folder. After Write that folder is gone,
            // and the image and the marker are found under OrderFolderPath instead.
            Assert.Equal(Path.Combine(writer.MakeFolderPath, "IMAGE", "a.jpg"), added);
            Assert.False(Directory.Exists(writer.MakeFolderPath));
            var lines = File.ReadAllLines(Path.Combine(writer.OrderFolderPath, "MISC", "AUTPRINT.MRK"));
            Assert.Equal("[HDR]", lines[0]);
            // The marker writes the header date with colons, and PrintChannel and Quantity as
            // three digits: 1 becomes 001 and 2 becomes 002. The image source is given relative to
            // the MISC folder.
            Assert.Contains("GEN DTM = 2026:12:13:10:20:30", lines);
            Assert.Contains("PRT PCH = 001", lines);
            Assert.Equal(1, lines.Count(l => l == "[JOB]"));
            Assert.Contains("PRT QTY = 002", lines);
            Assert.Contains("<IMG SRC = \"../IMAGE/a.jpg\">", lines);
            Assert.True(File.Exists(Path.Combine(writer.OrderFolderPath, "IMAGE", "a.jpg")));
        }

        [Fact]
        public void NextOrderNumberFollowsHighestExistingFolder()
        {
            Directory.CreateDirectory(Path.Combine(_root, "p0000041"));
            Directory.CreateDirectory(Path.Combine(_root, "o0000042"));
            // The highest eight-digit number counts whatever letter starts the name, so 42 gives
            // 43. The nine-digit o00000999 is not taken as 999, and the new working folder starts
            // with p.
            Directory.CreateDirectory(Path.Combine(_root, "o00000999"));

            var writer = new DpofWriter(_root, null);

            Assert.Equal(43, writer.OrderID);
            Assert.True(Directory.Exists(Path.Combine(_root, "p0000043")));
        }

        [Fact]
        public void AddImagePlaceHolderListsEntryAndMoveTakesSource()
        {
            // With the root passed as the second argument, the image's path below it, sub/b.jpg,
            // is kept under IMAGE.
            var writer = new DpofWriter(_root, _root + Path.DirectorySeparatorChar, 1);
            var source = MakeImage("sub/b.jpg");

            // A place holder lists the job and returns the target path without creating the file.
            // Move then fills that same path and removes the source, and each call adds its own
            // job.
            var placeHolder = writer.AddImage(Job(source), AddImageType.PlaceHolder);
            Assert.False(File.Exists(placeHolder));
            Assert.Equal("../IMAGE/sub/b.jpg", writer.JobList[0].ImageSource);

            var moved = writer.AddImage(Job(source), AddImageType.Move);
            Assert.Equal(placeHolder, moved);
            Assert.True(File.Exists(moved));
            Assert.False(File.Exists(source));
            Assert.Equal(2, writer.JobList.Count);
        }

        [Fact]
        public void AddImageKeepsSameNamedImagesFromOtherFolders()
        {
            var writer = new DpofWriter(_root, null, 1);

            // With no image root both images land directly in IMAGE, so the second a.jpg is
            // renamed a_1.jpg rather than overwriting the first.
            var first = writer.AddImage(Job(MakeImage("one/a.jpg", "first")));
            var second = writer.AddImage(Job(MakeImage("two/a.jpg", "second")));

            Assert.Equal("first", File.ReadAllText(first));
            Assert.Equal("second", File.ReadAllText(second));
            Assert.Equal("../IMAGE/a_1.jpg", writer.JobList[1].ImageSource);
        }

        [Fact]
        public void WriteNeedsHeaderAndWrittenOrderRefusesChanges()
        {
            var writer = new DpofWriter(_root, null, 5);
            var image = MakeImage("c.jpg");
            writer.AddImage(Job(image));

            // Without a Header, Write returns false and leaves the working folder in place. Once
            // the order is written, both AddImage and Write throw.
            Assert.False(writer.Write());
            Assert.True(Directory.Exists(writer.MakeFolderPath));

            writer.Header = Header();
            Assert.True(writer.Write());
            Assert.Throws<InvalidOperationException>(() => writer.AddImage(Job(image)));
            Assert.Throws<InvalidOperationException>(() => writer.Write());
        }

        [Fact]
        public void AddWorkingImageKeepsRelativePathAndExistingCopy()
        {
            var media = Path.Combine(_root, "media");
            // WorkingImageRootDir is the root for AddWorkingImage, whose copies keep their path
            // below it under Image/Original in the working folder.
            var writer = new LMDpofWriter(_root, null, 1) { WorkingImageRootDir = media + Path.DirectorySeparatorChar };
            var source = MakeImage("media/DCIM/d.jpg", "first");

            var working = writer.AddWorkingImage(source);
            // Because the source changes between the calls, the test shows that the second call
            // returns the existing copy without copying again. Working images add no job.
            File.WriteAllText(source, "second");
            var again = writer.AddWorkingImage(source);

            Assert.Equal(Path.Combine(writer.MakeFolderPath, "Image", "Original", "DCIM", "d.jpg"), working);
            Assert.Equal(working, again);
            Assert.Equal("first", File.ReadAllText(working));
            Assert.Empty(writer.JobList);
        }

        [Fact]
        public void RemoveDeletesOnlyUnwrittenOrder()
        {
            // Remove deletes the working folder and returns true only before Write. After Write it
            // returns false and the order folder stays.
            var unwritten = new LMDpofWriter(_root, null, 1);
            Assert.True(unwritten.Remove());
            Assert.False(Directory.Exists(unwritten.MakeFolderPath));

            var written = new LMDpofWriter(_root, null, 2) { Header = Header() };
            Assert.True(written.Write());
            Assert.False(written.Remove());
            Assert.True(Directory.Exists(written.OrderFolderPath));
        }

        [Fact]
        public void RemoveOldDirectorysRemovesOrdersCreatedBeforeDate()
        {
            var old = Directory.CreateDirectory(Path.Combine(_root, "o0000001")).FullName;
            var other = Directory.CreateDirectory(Path.Combine(_root, "x0000002")).FullName;
            // The pauses make old and other be created before removeDate and recent after it.
            Thread.Sleep(50);
            var removeDate = DateTime.Now;
            Thread.Sleep(50);
            var recent = Directory.CreateDirectory(Path.Combine(_root, "e0000003")).FullName;

            // Only the o folder created before the date goes. x0000002 is kept despite its age, so
            // the leading letter matters, and e0000003 is newer than the date.
            LMDpofWriter.RemoveOldDirectorys(_root, removeDate);

            Assert.False(Directory.Exists(old));
            Assert.True(Directory.Exists(other));
            Assert.True(Directory.Exists(recent));
        }

        [Fact]
        public void RemoveInvalidDirectoriesRemovesWorkingFoldersOnly()
        {
            var working = Directory.CreateDirectory(Path.Combine(_root, "p0000001")).FullName;
            var order = Directory.CreateDirectory(Path.Combine(_root, "o0000002")).FullName;

            // Working folders (p prefix) are removed and finished orders (o prefix) are kept.
            LMDpofWriter.RemoveInvalidDirectories(_root);

            Assert.False(Directory.Exists(working));
            Assert.True(Directory.Exists(order));
        }
    }
}
