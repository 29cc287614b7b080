// Stand-in for the platform's composition host interface; the library only passes it along.
namespace NationalInstruments.Composition
{
    public interface ICompositionHost
    {
    }
}
