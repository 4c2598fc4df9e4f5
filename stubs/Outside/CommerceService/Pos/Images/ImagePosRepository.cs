// Stands in for the LS Commerce Service client's image calls (item and variant pictures, base64).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LSRetail.Omni.Domain.DataModel.Base.Retail;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos;
using LSRetail.Omni.Infrastructure.Data.OmniService.Pos.Services;

namespace LSRetail.Omni.Infrastructure.Data.Omniservice.Pos.Images
{
    public class ImagePosRepository
    {
        // The variant's picture first, then the item's; at most count of them. The pictures are small, so any
        // size asked for is served by the one picture there is.
        public Task<List<ImageView>> ImageGetByRetailItemIdAsync(string itemId, string variantId, ImageSize imageSize, int count)
        {
            return Task.Run(() =>
            {
                BackOffice.CheckOnline();
                DataItem item = BackOffice.FindItem(itemId);
                if (item == null)
                    return new List<ImageView>();
                string variantImage = item.Variants.FirstOrDefault(x => x.Id == variantId)?.ImageId;
                return new[] { variantImage, item.ImageId }.Where(x => x != null).Distinct().Select(BackOffice.ToImage)
                    .Where(x => x != null).Take(count > 0 ? count : int.MaxValue).ToList();
            });
        }
    }
}
