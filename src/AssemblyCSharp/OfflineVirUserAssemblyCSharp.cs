namespace OfflineVirUserAssemblyCSharp
{
    /// <summary>The game against the virtual user plays on the same table: one class, reached under its own name.</summary>
    public class myProgram : AssemblyCSharp.myProgram
    {
    }

    public class vmath : AssemblyCSharp.vmath
    {
    }
}
