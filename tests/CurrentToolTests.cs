/*
 * Checks how CurrentTool.SetTool maps tool names onto TOOL_TYPE. These tests share the static
 * current tool, so they sit in the serial static-state collection.
 */
using WpfControls.Helpers;
using Xunit;

namespace WpfControls.Tests
{
    [Collection("static state")]
    public class CurrentToolTests
    {
        [Fact]
        public void ToolkitFreeTextNameSelectsTheFreeTextTool()
        {
            // HAND is set first, so FREETEXT can only come from the name below.
            CurrentTool.SetTool(CurrentTool.TOOL_TYPE.HAND);
            CurrentTool.SetTool("FreetextTool");
            Assert.Equal(CurrentTool.TOOL_TYPE.FREETEXT, CurrentTool.GetTool());
        }

        [Fact]
        public void UnknownNameKeepsTheCurrentTool()
        {
            CurrentTool.SetTool("TextSelectAll");
            CurrentTool.SetTool("NoSuchTool");
            Assert.Equal(CurrentTool.TOOL_TYPE.TEXTSELECT, CurrentTool.GetTool());
        }
    }
}
