/*
 * Finds camera driver assemblies in a folder, creates one CamMgrWrap subclass instance from each,
 * and then reads a text file whose lines tie a camera index to a driver and an identifier. The
 * matched lines become TPairIndex entries, and these entries route every per-camera call to the
 * right wrapper. Open must succeed first, because it sets the initialized flag that most methods
 * check, and Close tears down the wrappers and pairs. Per-index methods scan the pair list for the
 * first entry with the given config index and forward the call to that entry's wrapper. Parameter
 * strings are joined and split on '#'.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using CALDAZA.VCF35.Camera;
using CALDAZA.VCF35.Camera.Server;

namespace CALDAZA.VCF35.Camera.Server 
{
    #region -- data struct --
    /// <summary>
    /// Links a camera index from the config file to a position in m_listCamMgrWrap; Open keeps an
    /// entry only when both values are zero or more.
    /// </summary>
    struct TPairIndex
    {
        public int _iCfgFileIndexing;
        public int _iListIndexing;
    };
    #endregion // data struct

    #region -- CamMgrServer --
    public class CamMgrServer : ICamCtrl, ICamMgrServer
    {
        /// <summary>
        /// Searches a CamDll subfolder of the process working directory for driver assemblies and
        /// uses CamIndex.txt as the config file name.
        /// </summary>
        public CamMgrServer() 
        {
            m_strCurrPath = Directory.GetCurrentDirectory();
            // Without a CamDll folder no assemblies are listed, so Open returns false.
            if( Directory.Exists( m_strCurrPath + @"\CamDll" ) )
                m_strCamMgrWrapAssemblies = Directory.GetFiles( m_strCurrPath + @"\CamDll", @"CALDAZA.VCF35.Camera.Driver.*.dll" );
            m_bInitialized = false;
            m_listCamMgrWrap = new List<CamMgrWrap>();
            m_listPairIndex = new List<TPairIndex>();
            m_strConfigFileName = "CamIndex.txt";
        }
        /// <summary>
        /// Uses the given folder for driver assemblies; a null, empty or missing folder leaves the
        /// assembly list null, so Open returns false at once. m_strCurrPath stays null in both
        /// branches.
        /// </summary>
        public CamMgrServer( string camDllPath, string cfgFileName )
        {
            if( string.IsNullOrEmpty( camDllPath ) || !Directory.Exists( camDllPath ) )
            {
                m_strCurrPath = null;
                m_strCamMgrWrapAssemblies = null;
            }
            else
            {
                m_strCamMgrWrapAssemblies = Directory.GetFiles( camDllPath, @"CALDAZA.VCF35.Camera.Driver.*.dll" );
                m_strCurrPath = null;
            }

            m_bInitialized = false;
            m_listCamMgrWrap = new List<CamMgrWrap>();
            m_listPairIndex = new List<TPairIndex>();

            // With a null or empty name the field is null, so the path built in Open ends in the
            // separator and names no file, and Open fails at the existence check.
            m_strConfigFileName = string.IsNullOrEmpty( cfgFileName ) ? null : string.Copy( cfgFileName );
        }

        #region -- public function fields --
        public bool isAsyncBuffCall
        {
            get { return m_bAsyncBuffCall; }
            set { m_bAsyncBuffCall = value; }
        }
        public int AsyncBuffSize
        {
            get { return m_nAsyncBuffSize; }
            // Zero or negative sizes are ignored and the previous value stays, which by default is
            // 3 * 1024 * 1024 bytes.
            set { if( value <= 0 ) return; m_nAsyncBuffSize = value; }
        }
        /// <summary>
        /// Checks run in order: assemblies found, path non-empty, config file present, and only
        /// then already-initialized. A repeated Open with a bad path therefore returns false even
        /// while the server is open.
        /// </summary>
        public bool Open( string path )
        {
            if( m_strCamMgrWrapAssemblies == null || m_strCamMgrWrapAssemblies.Length <= 0 )
                return false;

            if( string.IsNullOrEmpty( path ) )
            {
                MessageBox.Show( "A path string is empty!", "CamMgrServer" );
                return false;
            }

            string strCfgFileName = "";
            // Adds a separator only when the path lacks one, so "C:\cfg" and "C:\cfg\" both give
            // "C:\cfg\CamIndex.txt" with the default name.
            if( path[path.Length-1] == '\\' )
                strCfgFileName = path + m_strConfigFileName;
            else
                strCfgFileName = path + "\\" + m_strConfigFileName;

            if( !File.Exists( strCfgFileName ) )
            {
                MessageBox.Show( "A File, "+m_strConfigFileName+", didn't exist!", "CamMgrServer" );
                return false;
            }

            if( m_bInitialized )
                return true;

            // Each assembly adds at most one wrapper: the first class deriving from CamMgrWrap,
            // after which the break skips its other types.
            for( int l=0; l<m_strCamMgrWrapAssemblies.Length; l++ )
            {
                Assembly asb = Assembly.LoadFile( m_strCamMgrWrapAssemblies[ l ] );
                if( asb != null )
                {
                    Type[] types = asb.GetTypes();
                    if( types != null )
                    {
                        foreach( Type t in types )
                        {
                            if( t.IsClass && t.IsSubclassOf( typeof( CamMgrWrap ) ) )
                            {
                                m_listCamMgrWrap.Add( Activator.CreateInstance( t ) as CamMgrWrap );
                                break;
                            }
                        }
                    }
                }
            }

            // If no assembly held a wrapper class, Open fails and the initialized flag stays
            // false.
            if( m_listCamMgrWrap.Count <= 0 )
                return false;

            // Every wrapper is opened with the same path before the config file is parsed, and the
            // results are ignored.
            for( int l=0; l<m_listCamMgrWrap.Count; l++ )
            {
                m_listCamMgrWrap[l].Open( path );
            }

            List<string> list = new List<string>();
            // Reads the whole file into memory before parsing; the finally block closes the reader
            // even if a read throws.
            StreamReader rdr = new StreamReader( strCfgFileName );
            try
            {
                string str = "";

                while( ( str = rdr.ReadLine() ) != null )
                {
                    list.Add( str );
                }
            }
            finally
            {
                rdr.Close();
                rdr = null;
            }

            if( list.Count > 0 )
            {
                // Starting every slot at -1 lets the filter below drop lines that were malformed
                // or that no wrapper accepted.
                TPairIndex[] pairIndex = new TPairIndex[ list.Count ];
                for( int m=0; m<pairIndex.Length; m++ )
                {
                    pairIndex[m]._iCfgFileIndexing = -1;
                    pairIndex[m]._iListIndexing = -1;
                }

                char[] cSp = { '@' };
                for( int l=0; l<list.Count; l++ )
                {
                    // Expected line form is index@driver@id. Fields after the third are ignored,
                    // and lines with fewer than three fields stay unmatched.
                    string[] ary = list[l].Split( cSp );
                    int iIndexing = -1;
                    if( ary != null && ary.Length >= 3 )
                    {
                        try
                        {
                            // Non-numeric text throws and is caught as -1. Negative numbers are
                            // skipped by the check that follows.
                            iIndexing = Convert.ToInt32( ary[0] );
                        }
                        catch
                        {
                            iIndexing = -1;
                        }
                        if( iIndexing >= 0 )
                        {
                            for( int m=0; m<m_listCamMgrWrap.Count; m++ )
                            {
                                // For "2@Foo@abc", the first wrapper whose DriverName equals "Foo"
                                // and whose Indexing("abc", 2) returns true receives config index
                                // 2.
                                if( ary[1] == m_listCamMgrWrap[m].DriverName && m_listCamMgrWrap[m].Indexing( ary[2], iIndexing ) )
                                {
                                    pairIndex[l]._iCfgFileIndexing = iIndexing;
                                    pairIndex[l]._iListIndexing = m;
                                    break;
                                }
                            }// for; m
                        }// if; iIndexing
                    }// if; ary
                }// for; l

                // Keeps matched lines in file order. Duplicate indices are not removed, so lookups
                // by index always take the first entry.
                for( int m=0; m<pairIndex.Length; m++ )
                {
                    if( pairIndex[m]._iListIndexing >= 0 && pairIndex[m]._iCfgFileIndexing >= 0 )
                    {
                        m_listPairIndex.Add( pairIndex[m] );
                    }
                }// for; m
            }// if; list.Count
            
            // Set even when no line matched; GetNumOfReadyCams then returns 0 and every per-index
            // call reports the index as unmapped.
            m_bInitialized = true;
            return true;
        }
        /// <summary>
        /// Works whether or not Open succeeded. A later Open loads the assemblies again and creates
        /// new wrapper instances, because the list was cleared.
        /// </summary>
        public bool Close()
        {
            for( int l=0; l<m_listCamMgrWrap.Count; l++ )
            {
                m_listCamMgrWrap[l].Close();
            }// for; l

            m_listCamMgrWrap.Clear();
            m_listPairIndex.Clear();

            m_bInitialized = false;

            return true;
        }
        /// <summary>
        /// Starts live mode on every mapped camera in file order, passing each camera's config
        /// index. The bounds check guards entries against the wrapper list.
        /// </summary>
        public void Live()
        {
            if( !m_bInitialized )
                return;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iListIndexing >= 0 && m_listPairIndex[l]._iListIndexing < m_listCamMgrWrap.Count )
                    m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].Live( m_listPairIndex[l]._iCfgFileIndexing );
            }
        }
        /// <summary>
        /// Same traversal as Live, stopping each mapped camera.
        /// </summary>
        public void Freeze()
        {
            if( !m_bInitialized )
                return;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iListIndexing >= 0 && m_listPairIndex[l]._iListIndexing < m_listCamMgrWrap.Count )
                    m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].Freeze( m_listPairIndex[l]._iCfgFileIndexing );
            }
        }
        /// <summary>
        /// Not gated by the initialized flag, but before Open the wrapper list is empty, so the
        /// callback reaches no driver. Call it after Open.
        /// </summary>
        public void SetCallback( HandleImageReadyCallback method )
        {
            for( int l=0; l<m_listCamMgrWrap.Count; l++ )
            {
                m_listCamMgrWrap[l].ProcessImaging( method );
            }
        }
        // async function
        public void SetAsyncCallback( ImagingHandler method, uint nWakeUpTm )
        {
            for( int l=0; l<m_listCamMgrWrap.Count; l++ )
            {
                // The buffer size and isAsyncBuffCall used are the values at call time, so both
                // must be set before this call to take effect.
                m_listCamMgrWrap[l].ProcessImaging( m_nAsyncBuffSize, m_bAsyncBuffCall, nWakeUpTm );
                m_listCamMgrWrap[l].SetAsyncOnImaging( method );
            }
        }
        /// <summary>
        /// Passes the path to each wrapper's SetParameter and returns true whatever the wrappers
        /// do.
        /// </summary>
        public bool SaveParameter( string path )
        {
            if( !m_bInitialized ) return false;

            for( int l=0; l<m_listCamMgrWrap.Count; l++ )
            {
                m_listCamMgrWrap[l].SetParameter( path );
            }

            return true;
        }
        /// <summary>
        /// Passes the path to each wrapper's GetParameter and returns true whatever the wrappers
        /// do.
        /// </summary>
        public bool LoadParameter( string path )
        {
            if( !m_bInitialized ) return false;

            for( int l=0; l<m_listCamMgrWrap.Count; l++ )
            {
                m_listCamMgrWrap[l].GetParameter( path );
            }

            return true;
        }
        /// <summary>
        /// Joins each mapped camera's parameter string with '#' and skips nulls, so "a", null, "b"
        /// gives "a#b". Returns null when nothing was collected.
        /// </summary>
        public string GetParameters()
        {
            if( !m_bInitialized ) return null;

            StringBuilder sb = new StringBuilder();
            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                // No bounds check here, unlike Live and Freeze; the index comes straight from the
                // pair list.
                string str = m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].GetParameter( m_listPairIndex[l]._iCfgFileIndexing );
                if( str != null )
                {
                    if( sb.Length > 0 )
                        sb.Append( string.Format( "#{0}", str ) );
                    else
                        sb.Append( str );
                }
            }

            if( sb.Length <= 0 )
                return null;

            return sb.ToString();
        }
        /// <summary>
        /// Splits the input on '#' into segments, then each segment on '$'. A segment needs at
        /// least two fields and a numeric first field. The whole segment, including its index
        /// prefix, goes to the wrapper mapped to that index.
        /// </summary>
        public bool SetParameters( string str )
        {
            if( !m_bInitialized || string.IsNullOrEmpty( str ) )
                return false;

            char[] spR = { '#' };
            char[] spE = { '$' };
            // For "0$x#3$y", the segment "0$x" goes to camera 0's wrapper and "3$y" to camera 3's.
            // Segments with unmapped indices are silently skipped.
            string[] ary = str.Split( spR );
            if( ary.Length <= 0 )
                return false;

            bool bQuit = false;
            int cfg_index = -1;
            for( int l=0; l<ary.Length; l++ )
            {
                string[] ary2 = ary[l].Split( spE );
                if( ary2.Length >= 2 )
                {
                    // bQuit is reset for each segment so that one bad index does not block later
                    // segments. cfg_index is simply overwritten.
                    bQuit = false;
                    try { cfg_index = Convert.ToInt32( ary2[0] ); }
                    catch { bQuit = true; }

                    if( !bQuit )
                    {
                        for( int m=0; m<m_listPairIndex.Count; m++ )
                        {
                            if( m_listPairIndex[m]._iCfgFileIndexing == cfg_index )
                            {
                                m_listCamMgrWrap[m_listPairIndex[m]._iListIndexing].SetParameter( cfg_index, ary[l] );
                                break;
                            }
                        }
                    }// if; bQuit
                }// if; ary2 length
            }// for; l

            // Returns true once the input was non-empty and the server initialized, even if no
            // segment was applied.
            return true;
        }
        /// <summary>
        /// Counts mapped config lines, including duplicates, not distinct cameras.
        /// </summary>
        public int GetNumOfReadyCams()
        {
            if( !m_bInitialized ) return 0;

            return m_listPairIndex.Count;
        }
        /// <summary>
        /// Leaves retStr unchanged and returns false when the index is unmapped. A mapped camera
        /// with a null or empty ID yields "" and true.
        /// </summary>
        public bool GetIdByIndex( int index, ref string retStr )
        {
            if( !m_bInitialized ) return false;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iCfgFileIndexing == index )
                {
                    string str = m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].GetID( index );
                    if( string.IsNullOrEmpty( str ) )
                        retStr = "";
                    else
                        retStr = string.Copy( str );

                    return true;
                }// if; index
            }

            return false;
        }
        /// <summary>
        /// Any code other than Success, including NotInit and Error for an unmapped index, becomes
        /// false.
        /// </summary>
        public bool GetImageInfo( int index, ref int w, ref int h, ref int f )
        {
            ECamReturnCode ret = Resolution( index, ref w, ref h, ref f );
            if( ret == ECamReturnCode.Success )
                return true;

            return false;
        }
        /// <summary>
        /// Returns the mapped config indices in file order, or null when the server is
        /// uninitialized or nothing matched.
        /// </summary>
        public int[] GetIndexList()
        {
            if( !m_bInitialized || m_listPairIndex.Count <= 0 )
                return null;

            int[] list = new int[ m_listPairIndex.Count ];
            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                list[l] = m_listPairIndex[l]._iCfgFileIndexing;
            }

            return list;
        }
        #endregion

        #region -- implement ICamCtrl --
        /// <summary>
        /// The ICamCtrl methods share one pattern: NotInit before Open, forwarding to the first
        /// pair with this config index, and Error when none matches.
        /// </summary>
        public ECamReturnCode Snap( int index )
        {
            if( !m_bInitialized ) return ECamReturnCode.NotInit;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iCfgFileIndexing == index )
                {
                    return m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].Snap( index );
                }
            }

            return ECamReturnCode.Error;
        }
        public ECamReturnCode Live( int index )
        {
            if( !m_bInitialized ) return ECamReturnCode.NotInit;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iCfgFileIndexing == index )
                {
                    return m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].Live( index );
                }
            }

            return ECamReturnCode.Error;
        }
        public ECamReturnCode HwTrigger( int index )
        {
            if( !m_bInitialized ) return ECamReturnCode.NotInit;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iCfgFileIndexing == index )
                {
                    return m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].HwTrigger( index );
                }
            }

            return ECamReturnCode.Error;
        }
        public ECamReturnCode Freeze( int index )
        {
            if( !m_bInitialized ) return ECamReturnCode.NotInit;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iCfgFileIndexing == index )
                {
                    return m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].Freeze( index );
                }
            }

            return ECamReturnCode.Error;
        }
        public ECamReturnCode Config( int index )
        {
            if( !m_bInitialized ) return ECamReturnCode.NotInit;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iCfgFileIndexing == index )
                {
                    return m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].Config( index );
                }
            }

            return ECamReturnCode.Error;
        }
        /// <summary>
        /// On Error or NotInit the ref arguments are returned untouched.
        /// </summary>
        public ECamReturnCode Resolution( int index, ref int x, ref int y, ref int f )
        {
            if( !m_bInitialized ) return ECamReturnCode.NotInit;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iCfgFileIndexing == index )
                {
                    return m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].GetResolution( index, ref x, ref y, ref f );
                }
            }

            return ECamReturnCode.Error;
        }
        /// <summary>
        /// Unlike the other ICamCtrl methods, an unmapped index returns NotFound rather than Error.
        /// </summary>
        public ECamReturnCode Control( int index, string pActStr, IntPtr pData, int sizOfData )
        {
            if( !m_bInitialized ) return ECamReturnCode.NotInit;

            for( int l=0; l<m_listPairIndex.Count; l++ )
            {
                if( m_listPairIndex[l]._iCfgFileIndexing == index )
                {
                    return m_listCamMgrWrap[m_listPairIndex[l]._iListIndexing].Control( index, pActStr, pData, sizOfData );
                }
            }

            return ECamReturnCode.NotFound;
        }
        #endregion // implement ICamCtrl

        #region .. private variable ..
        string m_strCurrPath;
        /// <summary>
        /// Full paths of the driver DLLs found by the constructor. Null or empty means Open always
        /// fails.
        /// </summary>
        string[] m_strCamMgrWrapAssemblies;
        /// <summary>
        /// True only between a successful Open and Close; every gated method checks it.
        /// </summary>
        bool m_bInitialized;
        List<CamMgrWrap> m_listCamMgrWrap;
        string m_strConfigFileName;
        List<TPairIndex> m_listPairIndex;
        /// <summary>
        /// Read by SetAsyncCallback at call time and passed to each wrapper's ProcessImaging.
        /// </summary>
        bool m_bAsyncBuffCall = true;
        int m_nAsyncBuffSize = 3 * 1024 * 1024;
        #endregion // .. private variable ..
    }
    #endregion // CamMgrServer

}
