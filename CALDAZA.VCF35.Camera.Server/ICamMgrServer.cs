using CALDAZA.VCF35.Camera;

namespace CALDAZA.VCF35.Camera.Server
{
    #region -- ICamMgrServer --
    /// <summary>
    /// The camera manager as scripts and the program use it: drivers loaded and paired with the
    /// config file by Open, commands broadcast to every paired camera, images, parameters and
    /// queries.
    /// </summary>
    public interface ICamMgrServer
    {
        bool isAsyncBuffCall { get; set; }
        int AsyncBuffSize { get; set; }
        bool Open( string path );
        bool Close();
        void Live();
        void Freeze();
        void SetCallback( HandleImageReadyCallback method );
        void SetAsyncCallback( ImagingHandler method, uint nWakeUpTm );
        bool SaveParameter( string path );
        bool LoadParameter( string path );
        string GetParameters();
        bool SetParameters( string str );
        int GetNumOfReadyCams();
        bool GetIdByIndex( int index, ref string retStr );
        bool GetImageInfo( int index, ref int w, ref int h, ref int f );
        int[] GetIndexList();
    }
    #endregion // ICamMgrServer
}
