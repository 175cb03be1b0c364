/* Test stand-in for the media host (ixvovo_media.dll, a Windows binary of the conferencing host
   that is not here): the capture calls a share in a call makes, each taking the setting. */
int Media_SetVideoCapturer(int peer_connection_id, int index, void *hwnd, const void *device_name) { return 1; }
int Media_SetMaxCapture(int peer_connection_id, int width, int height, int fps) { return 1; }
