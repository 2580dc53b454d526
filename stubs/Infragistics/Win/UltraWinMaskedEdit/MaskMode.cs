// Stand-in for Infragistics.Win.UltraWinMaskedEdit.MaskMode: how a masked value is shown or stored (kept, not applied).
namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum MaskMode { Raw, IncludePromptChars, IncludeLiterals, IncludeBoth, IncludeLiteralsWithPadding }
}
