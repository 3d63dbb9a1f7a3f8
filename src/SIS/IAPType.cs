/*
 * Declares three enums for item type, when verification runs and how merge conflicts resolve; each
 * starts at zero.
 */
namespace SIS
{
    public enum IAPType
    {
        Default,
        Currency,
        Virtual
    }

    public enum VerificationType
    {
        none,
        onStart,
        onPurchase,
        both
    }

    public enum MergeConflictRule
    {
        UserPrompt,
        UseLocal,
        UseServer,
        Custom
    }
}
