/*
 * Checks that the MediaInfo copy constructor keeps a relative IconSource Uri, here
 * Assets/Icons/Folder.png, equal to the source's.
 */
using System;
using PRIVARA.LayoutManager.Model.Storage;
using Xunit;

namespace PrireMex.Tests
{
    public class StorageTests
    {
        [Fact]
        public void MediaCopyKeepsRelativeIcon()
        {
            var source = new MediaInfo { Name = "Folder", IconSource = new Uri("Assets/Icons/Folder.png", UriKind.Relative) };

            var copy = new MediaInfo(source);

            Assert.Equal(source.IconSource, copy.IconSource);
        }
    }
}
