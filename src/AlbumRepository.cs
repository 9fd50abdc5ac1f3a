/*
 * Stores each album's progress under a key built from its code.
 */
namespace FourPics
{
    public class AlbumRepository : RepositoryBase<AlbumRepository>
    {
        private const string AlbumProgressKeyFormat = "st2-album-{0}";

        public AlbumProgress GetAlbumProgress(Album album)
        {
            // For album "mix" the key is "st2-album-mix".
            return Get<AlbumProgress>(string.Format(AlbumProgressKeyFormat, album.Code));
        }

        public void SaveAlbum(Album album)
        {
            Save(album.Progress, string.Format(AlbumProgressKeyFormat, album.Code));
            // Every save is committed at once.
            CommitChanges();
        }
    }
}
