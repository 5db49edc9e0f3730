using System;

namespace CALDAZA.VCF35.Camera
{
    #region -- return code --
    /// <summary>
    /// Result of a camera command.
    /// </summary>
    public enum ECamReturnCode
    {
        Success,
        Error,
        NotInit,
        NotFound
    }
    #endregion // return code

    #region -- delegates --
    /// <summary>
    /// Called by a driver with each frame it makes: the camera index, the image buffer and its
    /// size, width, height and bytes per pixel.
    /// </summary>
    public delegate void HandleImageReadyCallback( int index, IntPtr pBuff, int nSize, int w, int h, int f );

    /// <summary>
    /// Called from a driver's async worker with a copy of the last frame, at most the async buffer
    /// size long.
    /// </summary>
    public delegate void ImagingHandler( int index, byte[] buff, int w, int h, int f );
    #endregion // delegates

    #region -- ICamCtrl --
    /// <summary>
    /// Commands sent to one camera, addressed by its config file index.
    /// </summary>
    public interface ICamCtrl
    {
        ECamReturnCode Snap( int index );
        ECamReturnCode Live( int index );
        ECamReturnCode HwTrigger( int index );
        ECamReturnCode Freeze( int index );
        ECamReturnCode Config( int index );
        ECamReturnCode Resolution( int index, ref int x, ref int y, ref int f );
        ECamReturnCode Control( int index, string pActStr, IntPtr pData, int sizOfData );
    }
    #endregion // ICamCtrl

    #region -- CamMgrWrap --
    /// <summary>
    /// Base of every camera driver. CamMgrServer creates the first subclass found in each
    /// CALDAZA.VCF35.Camera.Driver.*.dll, opens it with the config folder and pairs config lines
    /// with it through DriverName and Indexing.
    /// </summary>
    public abstract class CamMgrWrap
    {
        /// <summary>
        /// Name matched against the second field of a config line.
        /// </summary>
        public abstract string DriverName { get; }

        public abstract bool Open( string path );
        public abstract bool Close();

        /// <summary>
        /// Takes the camera of a config line: arg is the third field, index the first. False
        /// leaves the line unpaired.
        /// </summary>
        public abstract bool Indexing( string arg, int index );

        public abstract ECamReturnCode Live( int index );
        public abstract ECamReturnCode Freeze( int index );
        public abstract ECamReturnCode Snap( int index );
        public abstract ECamReturnCode HwTrigger( int index );
        public abstract ECamReturnCode Config( int index );
        public abstract ECamReturnCode GetResolution( int index, ref int w, ref int h, ref int f );
        public abstract ECamReturnCode Control( int index, string pActStr, IntPtr pData, int sizOfData );

        /// <summary>
        /// Frames go to this callback as they are made.
        /// </summary>
        public abstract void ProcessImaging( HandleImageReadyCallback method );

        /// <summary>
        /// Sets up async imaging: a buffer of nBuffSize bytes copied to the handler by a worker
        /// that wakes every nWakeUpTm milliseconds while bAsync is true.
        /// </summary>
        public abstract void ProcessImaging( int nBuffSize, bool bAsync, uint nWakeUpTm );
        public abstract void SetAsyncOnImaging( ImagingHandler method );

        /// <summary>
        /// Saves the parameters of every camera in a file under the folder path.
        /// </summary>
        public abstract bool SetParameter( string path );

        /// <summary>
        /// Loads the parameters of every camera from the file under the folder path.
        /// </summary>
        public abstract bool GetParameter( string path );

        /// <summary>
        /// Parameters of one camera as "index$name=value$...", null for an unknown index.
        /// </summary>
        public abstract string GetParameter( int index );

        /// <summary>
        /// Applies a "index$name=value$..." text to one camera.
        /// </summary>
        public abstract bool SetParameter( int index, string str );

        public abstract string GetID( int index );
    }
    #endregion // CamMgrWrap
}
