/*
 * Checks LayoutViewModel. Setting FrameDateTime fills the year, the zero-padded month and day, and
 * FrameDateYearJP as strings, and null empties them. ClickCommand selects the clicked item, moves
 * the selection to another item when that one is clicked, and clears it when the selected item is
 * clicked again.
 */
using System;
using FenriDex;
using Xunit;

namespace PrireMex.Tests
{
    public class LayoutViewModelTests
    {
        /// <summary>
        /// A bare subclass, enough to give the command items to select.
        /// </summary>
        private class Item : LayoutItemViewModel
        {
        }

        [Fact]
        public void FrameDateTimeSplitsIntoPartsAndNullClearsThem()
        {
            var layout = new LayoutViewModel();

            layout.FrameDateTime = new DateTime(2019, 5, 7);
            Assert.Equal("2019", layout.FrameDateYear);
            Assert.Equal("05", layout.FrameDateMonth);
            Assert.Equal("07", layout.FrameDateDay);
            // For 2019 the JP year is "01".
            Assert.Equal("01", layout.FrameDateYearJP);

            layout.FrameDateTime = null;
            Assert.Equal(String.Empty, layout.FrameDateYear);
            Assert.Equal(String.Empty, layout.FrameDateYearJP);
        }

        [Fact]
        public void ClickSelectsItemAndSecondClickDeselects()
        {
            var layout = new LayoutViewModel();
            var first = new Item();
            var second = new Item();

            layout.ClickCommand.Execute(first);
            Assert.Same(first, layout.SelectedItem);
            Assert.True(first.IsSelected);
            // A click changes SelectedItem and IsSelected but leaves Selection at None.
            Assert.Equal(SelectionType.None, layout.Selection);

            layout.ClickCommand.Execute(second);
            Assert.False(first.IsSelected);
            Assert.True(second.IsSelected);

            // Clicking the item that is already selected clears the selection rather than keeping
            // it.
            layout.ClickCommand.Execute(second);
            Assert.Null(layout.SelectedItem);
            Assert.False(second.IsSelected);
        }
    }
}
