// Stand-in for the ATL/MFC string and COM module types that the bridge's native half uses. Only
// the layout that Module1 reads is declared; the host's own ATL builds the real objects.
namespace ATL
{
    /// <summary>CSimpleStringT: the character buffer pointer comes first.</summary>
    internal unsafe struct CSimpleStringT
    {
        internal char* m_pszData;
    }

    internal struct CStringT
    {
        internal CSimpleStringT @base;
    }

    internal struct IAtlStringMgr
    {
    }

    internal struct CAtlComModule
    {
    }
}
