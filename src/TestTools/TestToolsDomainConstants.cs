/*
 * Defines two public compile-time string constants, which are copied into any code that references
 * them.
 */
namespace Jalnovik.TestTools;

public static class TestToolsDomainConstants
{
    public const string ServiceAcronym = "tms";
    public const string ServiceNamespace = "ilearn-tms";
}
