# Stands in for the Google Books volumes service that Find Book asks (MainForm_LinkRecords.cs
# FindBook_Click): GET .../volumes?q=isbn:<isbn> answers {"items": [{"volumeInfo": {...}}]} with the
# book's entry from books.json beside this file, or {"totalItems": 0} (no items) when it is not listed.
# Start: python3 stubs/BookLookup/booklookup.py [port]   (default 8765, on 127.0.0.1)
import json, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs

BOOKS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "books.json")


class Lookup(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        q = parse_qs(url.query).get("q", [""])[0]
        if not url.path.endswith("/volumes") or not q.startswith("isbn:"):
            return self.send_error(404)
        with open(BOOKS, encoding="utf-8") as f:
            book = json.load(f).get(q[5:])
        answer = {"totalItems": 1, "items": [{"volumeInfo": book}]} if book else {"totalItems": 0}
        body = json.dumps(answer).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8765), Lookup).serve_forever()
