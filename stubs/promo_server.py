#!/usr/bin/env python3
"""Stand-in for the cross-promotion server: serves the folder stubs/promo (new_games.json and blank
banners under /AWAS/), or a folder given after the port, for any host name, on 127.0.0.1. The game
reaches it as its http_proxy:

    python3 stubs/promo_server.py 8080 &
    http_proxy=http://127.0.0.1:8080 dotnet run --project example
"""
import functools
import http.server
import os
import sys
import urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        # A proxy request names the whole URL; only its path counts.
        return super().translate_path(urllib.parse.urlsplit(path).path)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
folder = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), 'promo')
http.server.ThreadingHTTPServer(('127.0.0.1', port), functools.partial(Handler, directory=folder)).serve_forever()
