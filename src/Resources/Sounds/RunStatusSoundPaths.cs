/*
 * Holds relative resource URIs for the run success and failure sounds, each built once at type
 * initialization and returned as the same instance on every read.
 */
namespace Ident.Run.Resources.Sounds
{
  using System;


  public static class RunStatusSoundPaths
  {
    /// <summary>
    /// Marked relative, so a consumer resolves it against its own base before loading the sound.
    /// </summary>
    private static readonly Uri _runSuccessful = new Uri("/Ident.Run;component/Resources/Sounds/RunSuccessful.wav", UriKind.Relative);


    public static Uri RunSuccessful
    {
      get {
        return _runSuccessful;
      }
    }



    private static readonly Uri _runFailed = new Uri("/Ident.Run;component/Resources/Sounds/RunFailed.wav", UriKind.Relative);


    public static Uri RunFailed
    {
      get {
        return _runFailed;
      }
    }



  }
}
