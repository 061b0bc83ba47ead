/*
 * Declares one method that draws a frame buffer given as bytes.
 */
namespace IDVR.Interfaces 
{
    public interface IOpenGLCanvas
    {
        void drawImage (byte[] n_FramBuffer );
    }
}
