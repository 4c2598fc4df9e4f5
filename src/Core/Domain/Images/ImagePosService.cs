/*
 * Looks up an item's or variant's pictures in the local replicated store first and asks the back
 * office only when none are found locally, the caller is online and a remote repository was
 * supplied; either result is then cut to the requested count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Mobile.POS.Core.Infrastructure.Data.SQLite.Items;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Images;

namespace LSRetail.Mobile.POS.Core.Domain.Images
{
    /// <summary>
    /// Item and variant pictures: the replicated ones from the local store, else (when online) the back office's.
    /// </summary>
    public class ImagePosService
    {
        private readonly ImagePosRepository remoteRepository;
        private readonly ItemRepository localRepository = new ItemRepository();

        public ImagePosService(ImagePosRepository remoteRepository)
        {
            this.remoteRepository = remoteRepository;
        }

        public async Task<List<ImageView>> ImageGetByRetailItemIdAsync(string itemId, string variantId, ImageSize imageSize, int count, bool offline)
        {
            // Task.Run moves the synchronous SQLite lookup, which waits on the database lock, off
            // the calling thread.
            List<ImageView> images = await Task.Run(() => localRepository.ImagesGetByItemId(itemId, variantId));
            if (images.Count == 0 && !offline && remoteRepository != null)
            {
                // A null remote answer becomes an empty list, so the Take below never sees null.
                images = await remoteRepository.ImageGetByRetailItemIdAsync(itemId, variantId, imageSize, count) ?? new List<ImageView>();
            }
            // A count of zero or less means no limit; count 3 with 5 pictures returns the first 3.
            return count > 0 ? images.Take(count).ToList() : images;
        }
    }
}
