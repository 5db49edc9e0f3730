// Stand-in camera driver. A camera is a device and is not rebuilt here: this driver simulates
// cameras so that CamMgrServer and scripts can be run and tested without hardware. Frames are
// computed from a frame counter; parameters are kept per camera and saved in a plain text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace CALDAZA.VCF35.Camera.Driver.Stub
{
    /// <summary>
    /// Simulated camera driver, DriverName "Stub". A config line "index@Stub@id" adds a camera
    /// with that ID at that index; a later line of an index already taken is refused.
    /// </summary>
    public class StubCamMgrWrap : CamMgrWrap
    {
        #region -- simulated camera --
        class SimCamera
        {
            public string Id;
            public bool IsLive;
            public int FrameCount;
            public byte[] LastFrame;
            public bool IsFramePending;
            public Dictionary<string, int> Settings = NewSettings();
        }

        static Dictionary<string, int> NewSettings()
        {
            return new Dictionary<string, int>
            {
                { "Width", 640 }, { "Height", 480 }, { "Format", 1 }, { "Exposure", 10000 }, { "Gain", 1 }
            };
        }
        #endregion // simulated camera

        /// <summary>
        /// Name of the file that SetParameter(path) writes and GetParameter(path) reads.
        /// </summary>
        public const string ParameterFileName = "StubCamera.par";

        public override string DriverName
        {
            get { return "Stub"; }
        }

        public override bool Open( string path )
        {
            lock( m_lock ) { m_dicCams.Clear(); }
            return true;
        }

        public override bool Close()
        {
            this.ProcessImaging( 0, false, 0 );
            lock( m_lock ) { m_dicCams.Clear(); }
            return true;
        }

        public override bool Indexing( string arg, int index )
        {
            if( string.IsNullOrEmpty( arg ) )
                return false;
            lock( m_lock )
            {
                if( m_dicCams.ContainsKey( index ) )
                    return false;
                m_dicCams[index] = new SimCamera() { Id = arg };
            }
            return true;
        }

        public override ECamReturnCode Live( int index )
        {
            return this.Act( index, cam => cam.IsLive = true );
        }

        public override ECamReturnCode Freeze( int index )
        {
            return this.Act( index, cam => cam.IsLive = false );
        }

        public override ECamReturnCode Snap( int index )
        {
            SimCamera cam;
            HandleImageReadyCallback callback;
            byte[] frame;
            lock( m_lock )
            {
                if( !m_dicCams.TryGetValue( index, out cam ) )
                    return ECamReturnCode.Error;
                int w = cam.Settings["Width"], h = cam.Settings["Height"], f = cam.Settings["Format"];
                frame = new byte[ w * h * f ];
                cam.FrameCount++;
                for( int l=0; l<frame.Length; l++ )
                    frame[l] = (byte)( cam.FrameCount + l );
                cam.LastFrame = frame;
                cam.IsFramePending = true;
                callback = m_callback;
            }

            if( callback != null )
            {
                GCHandle handle = GCHandle.Alloc( frame, GCHandleType.Pinned );
                try
                {
                    callback( index, handle.AddrOfPinnedObject(), frame.Length, cam.Settings["Width"], cam.Settings["Height"], cam.Settings["Format"] );
                }
                finally
                {
                    handle.Free();
                }
            }
            return ECamReturnCode.Success;
        }

        public override ECamReturnCode HwTrigger( int index )
        {
            return this.Snap( index );
        }

        /// <summary>
        /// Puts the camera's settings back to their defaults.
        /// </summary>
        public override ECamReturnCode Config( int index )
        {
            return this.Act( index, cam => cam.Settings = NewSettings() );
        }

        public override ECamReturnCode GetResolution( int index, ref int w, ref int h, ref int f )
        {
            SimCamera cam;
            lock( m_lock )
            {
                if( !m_dicCams.TryGetValue( index, out cam ) )
                    return ECamReturnCode.Error;
                w = cam.Settings["Width"];
                h = cam.Settings["Height"];
                f = cam.Settings["Format"];
            }
            return ECamReturnCode.Success;
        }

        /// <summary>
        /// Actions "Set&lt;Name&gt;" read an Int32 from pData into a setting, "Get&lt;Name&gt;" write
        /// the setting's Int32 to pData; names are those of GetParameter. Anything else is Error.
        /// </summary>
        public override ECamReturnCode Control( int index, string pActStr, IntPtr pData, int sizOfData )
        {
            lock( m_lock )
            {
                SimCamera cam;
                if( !m_dicCams.TryGetValue( index, out cam ) || string.IsNullOrEmpty( pActStr ) || pActStr.Length <= 3
                    || pData == IntPtr.Zero || sizOfData < sizeof( int ) )
                    return ECamReturnCode.Error;

                string name = pActStr.Substring( 3 );
                if( !cam.Settings.ContainsKey( name ) )
                    return ECamReturnCode.Error;

                if( pActStr.StartsWith( "Set" ) )
                    cam.Settings[name] = Marshal.ReadInt32( pData );
                else if( pActStr.StartsWith( "Get" ) )
                    Marshal.WriteInt32( pData, cam.Settings[name] );
                else
                    return ECamReturnCode.Error;
            }
            return ECamReturnCode.Success;
        }

        public override void ProcessImaging( HandleImageReadyCallback method )
        {
            lock( m_lock ) { m_callback = method; }
        }

        public override void ProcessImaging( int nBuffSize, bool bAsync, uint nWakeUpTm )
        {
            lock( m_lock )
            {
                m_nAsyncBuffSize = nBuffSize;
                m_timer?.Dispose();
                m_timer = null;
                if( bAsync )
                {
                    int period = nWakeUpTm > 0 ? (int)nWakeUpTm : 1;
                    m_timer = new Timer( this.OnWakeUp, null, period, period );
                }
            }
        }

        public override void SetAsyncOnImaging( ImagingHandler method )
        {
            lock( m_lock ) { m_asyncHandler = method; }
        }

        public override bool SetParameter( string path )
        {
            var lines = new List<string>();
            lock( m_lock )
            {
                foreach( int index in m_dicCams.Keys )
                    lines.Add( this.GetParameter( index ) );
            }
            try
            {
                File.WriteAllLines( Path.Combine( path, ParameterFileName ), lines );
                return true;
            }
            catch( Exception )
            {
                return false;
            }
        }

        public override bool GetParameter( string path )
        {
            string file = Path.Combine( path, ParameterFileName );
            if( !File.Exists( file ) )
                return false;

            foreach( string line in File.ReadAllLines( file ) )
            {
                int index;
                if( int.TryParse( line.Split( '$' )[0], out index ) )
                    this.SetParameter( index, line );
            }
            return true;
        }

        public override string GetParameter( int index )
        {
            lock( m_lock )
            {
                SimCamera cam;
                if( !m_dicCams.TryGetValue( index, out cam ) )
                    return null;

                var parts = new List<string> { index.ToString() };
                foreach( var pair in cam.Settings )
                    parts.Add( pair.Key + "=" + pair.Value );
                return string.Join( "$", parts );
            }
        }

        public override bool SetParameter( int index, string str )
        {
            if( string.IsNullOrEmpty( str ) )
                return false;
            lock( m_lock )
            {
                SimCamera cam;
                if( !m_dicCams.TryGetValue( index, out cam ) )
                    return false;

                string[] parts = str.Split( '$' );
                for( int l=1; l<parts.Length; l++ )
                {
                    string[] pair = parts[l].Split( '=' );
                    int value;
                    if( pair.Length == 2 && cam.Settings.ContainsKey( pair[0] ) && int.TryParse( pair[1], out value ) )
                        cam.Settings[pair[0]] = value;
                }
            }
            return true;
        }

        public override string GetID( int index )
        {
            lock( m_lock )
            {
                SimCamera cam;
                return m_dicCams.TryGetValue( index, out cam ) ? cam.Id : null;
            }
        }

        #region .. private ..
        ECamReturnCode Act( int index, Action<SimCamera> action )
        {
            lock( m_lock )
            {
                SimCamera cam;
                if( !m_dicCams.TryGetValue( index, out cam ) )
                    return ECamReturnCode.Error;
                action( cam );
            }
            return ECamReturnCode.Success;
        }

        /// <summary>
        /// Async worker: live cameras make a frame at each wake-up, and every frame not yet
        /// delivered goes to the async handler, cut to the buffer size.
        /// </summary>
        void OnWakeUp( object state )
        {
            var live = new List<int>();
            lock( m_lock )
            {
                foreach( var pair in m_dicCams )
                    if( pair.Value.IsLive ) live.Add( pair.Key );
            }
            foreach( int index in live )
                this.Snap( index );

            var frames = new List<Tuple<int, byte[], SimCamera>>();
            ImagingHandler handler;
            lock( m_lock )
            {
                handler = m_asyncHandler;
                foreach( var pair in m_dicCams )
                {
                    if( !pair.Value.IsFramePending ) continue;
                    pair.Value.IsFramePending = false;
                    byte[] copy = new byte[ Math.Min( m_nAsyncBuffSize, pair.Value.LastFrame.Length ) ];
                    Array.Copy( pair.Value.LastFrame, copy, copy.Length );
                    frames.Add( Tuple.Create( pair.Key, copy, pair.Value ) );
                }
            }
            if( handler == null ) return;
            foreach( var frame in frames )
                handler( frame.Item1, frame.Item2, frame.Item3.Settings["Width"], frame.Item3.Settings["Height"], frame.Item3.Settings["Format"] );
        }

        readonly object m_lock = new object();
        Dictionary<int, SimCamera> m_dicCams = new Dictionary<int, SimCamera>();
        HandleImageReadyCallback m_callback;
        ImagingHandler m_asyncHandler;
        int m_nAsyncBuffSize;
        Timer m_timer;
        #endregion // .. private ..
    }
}
