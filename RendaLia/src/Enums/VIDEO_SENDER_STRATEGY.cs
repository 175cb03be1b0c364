namespace RendaLia.Enums
{
    // Determines how video resolution and frame rate is balanced when CPU or network is constrained.
    public enum VIDEO_SENDER_STRATEGY
    {
        // Lowers video resolution if CPU or network is heavily constrained to maintain expected video frame rate.
        VIDEO_SENDER_MAINTAIN_FRAMERATE = 0,

        // Lower video frame rate if CPU or network is heavily constrained to maintain expected video resolution.
        VIDEO_SENDER_MAINTAIN_RESOLUTION,

        /// <summary>
        /// No explicit value, so this is two, following the two members above it.
        /// </summary>
        VIDEO_SENDER_BALANCED
    };
}
