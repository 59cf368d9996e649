/*
 * Initialises AutoMapper's static mapper once, so maps for type pairs that were never registered
 * are created when first asked for.
 */
using AutoMapper;

namespace LanroMex
{
    public class AutoMapperConfig
    {
        public static void RegisterMappings()
        {
            Mapper.Initialize(cfg =>
            {
                cfg.CreateMissingTypeMaps = true;
                cfg.ValidateInlineMaps = false;
            });
        }
    }
}
