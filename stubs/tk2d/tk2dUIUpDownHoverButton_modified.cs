// Stand-in for the project's modified 2D Toolkit up/down/hover button. Its one caller
// (tk2dUIDropDownItem_modified) only holds a reference to it, so it adds nothing to its base.
public class tk2dUIUpDownHoverButton_modified : tk2dUIBaseItemControl
{
}
