#!/usr/bin/env python3
"""Stand-in for the web services MusicTagWinApp's tag, cover and lyric sources and its update
check call (163 Music, QQ Music, Xiami, Kugou, Kuwo, MiniLyrics, iTunes, Last.fm, VGMdb,
MusicBrainz with the Cover Art Archive, and the version page), for runs and tests on this machine.

It answers each service's requests in that service's response format by searching a catalogue
folder: catalogue.json (a list of records: title, artist, album, year, track, disc, genre,
duration in seconds, lyric with timetags, optional translation, cover = a picture file in the
folder) and version.txt (the version the version page names).

A request for https://<host>/<path> arrives as http://127.0.0.1:<port>/<host>/<path>: the
program's WebBaseUrl setting puts every address under this server.

    python3 webserver.py <catalogue folder> [port]      (port 0 = a free one)

The first line printed is the server's base address.
"""
import base64, calendar, hashlib, html, json, os, re, sys, xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit

FOLDER = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(__file__), "catalogue")
with open(os.path.join(FOLDER, "catalogue.json"), encoding="utf-8") as f:
    RECORDS = json.load(f)
ALBUMS = []  # album keys in catalogue order; the index is the album id
for n, r in enumerate(RECORDS):
    r.setdefault("id", 1001 + n)
    if r["album"] not in ALBUMS:
        ALBUMS.append(r["album"])
    r["albumid"] = ALBUMS.index(r["album"])
    for key, value in (("year", ""), ("track", 0), ("disc", 1), ("genre", ""), ("duration", 0), ("lyric", ""), ("translation", ""), ("cover", "")):
        r.setdefault(key, value)


def words(text):
    return [w for w in re.split(r"\s+", (text or "").lower()) if w]


def find(query, *fields):
    """Records whose fields hold every word of the query."""
    return [r for r in RECORDS if all(w in " ".join(str(r[f]) for f in fields).lower() for w in words(query))] if words(query) else []


def by_id(value):
    return next((r for r in RECORDS if str(r["id"]) == str(value)), None)


def album_records(albumid):
    return [r for r in RECORDS if r["albumid"] == albumid]


def albums(records):
    return [album_records(i)[0] for i in sorted({r["albumid"] for r in records})]


def year_ms(r):
    return calendar.timegm((int(r["year"]), 7, 1, 0, 0, 0)) * 1000 if r["year"] else 0


def artists(r):
    return r["artist"].split("/")


def timed_lines(lyric):
    """[(seconds, text)] of a lyric with [mm:ss.xx] timetags."""
    lines = []
    for line in lyric.splitlines():
        tags = re.findall(r"\[(\d+):(\d+(?:\.\d+)?)\]", line)
        text = re.sub(r"\[[^\]]*\]", "", line)
        lines += [(int(m) * 60 + float(s), text) for m, s in tags]
    return sorted(lines)


def quoted(value):
    """Kuwo's search answers JSON with single quotes."""
    if isinstance(value, dict):
        return "{" + ",".join(quoted(k) + ":" + quoted(v) for k, v in value.items()) + "}"
    if isinstance(value, list):
        return "[" + ",".join(quoted(v) for v in value) + "]"
    return "'" + str(value).replace("\\", "\\\\").replace("'", "\\'") + "'"


def minilyrics_encode(data):
    key = sum(data) // len(data) & 0xFF
    return bytes([2, key, 4, 0, 0, 0]) + hashlib.md5(data + b"Mlv1clt4.0").digest() + bytes(b ^ key for b in data)


def minilyrics_decode(data):
    return bytes(b ^ data[1] for b in data[22:])


def song163(r):
    return {"id": r["id"], "name": r["title"], "ar": [{"id": 0, "name": a} for a in artists(r)], "alia": [],
            "al": {"id": r["albumid"], "name": r["album"], "picUrl": "https://p1.music.126.net/cover/" + r["cover"]},
            "dt": r["duration"] * 1000, "no": r["track"], "cd": str(r["disc"]), "publishTime": year_ms(r)}


def music163(path, q):
    if path == "/api/cloudsearch/pc":
        songs = find(q.get("s"), "title", "artist", "album")[: int(q.get("limit", 30))]
        return {"result": {"songs": [song163(r) for r in songs], "songCount": len(songs)}, "code": 200}
    if path == "/api/v3/song/detail":
        ids = [c["id"] for c in json.loads(q.get("c", "[]"))]
        return {"songs": [song163(r) for r in map(by_id, ids) if r], "code": 200}
    if path == "/api/song/lyric":
        r = by_id(q.get("id"))
        if not r or not r["lyric"]:
            return {"nolyric": True, "code": 200}
        return {"lrc": {"version": 1, "lyric": r["lyric"]}, "tlyric": {"version": 1, "lyric": r["translation"]}, "code": 200}


def qq(path, q):
    if path == "/soso/fcgi-bin/client_search_cp":
        songs = find(q.get("w"), "title", "artist", "album")[: int(q.get("n", 10))]
        return {"code": 0, "data": {"song": {"totalnum": len(songs), "list": [
            {"songid": r["id"], "songmid": "mid%d" % r["id"], "songname": r["title"], "singer": [{"name": a} for a in artists(r)],
             "albumname": r["album"], "albummid": "amid%d" % r["albumid"], "interval": r["duration"]} for r in songs]}}}
    if path == "/lyric/fcgi-bin/fcg_query_lyric_new.fcg":
        r = by_id(q.get("songmid", "")[3:])
        if not r or not r["lyric"]:
            return {"retcode": -1901, "code": -1901}
        return {"retcode": 0, "code": 0, "lyric": html.escape(r["lyric"], quote=False), "trans": html.escape(r["translation"], quote=False)}
    if path == "/v8/fcg-bin/fcg_v8_album_info_cp.fcg":
        songs = album_records(int(q.get("albummid", "amid-1")[4:]))
        if not songs:
            return {"code": -1, "data": {}}
        return {"code": 0, "data": {"name": songs[0]["album"], "aDate": songs[0]["year"] + "-01-01" if songs[0]["year"] else ""}}


def xiami(path, q):
    if path == "/web" and q.get("r") == "search/songs":
        songs = find(q.get("key"), "title", "artist", "album")[: int(q.get("limit", 20))]
        return {"state": 0, "data": {"total": len(songs), "songs": [
            {"song_id": r["id"], "song_name": r["title"], "artist_name": r["artist"], "album_name": r["album"],
             "album_logo": "http://img.xiami.net/images/album/" + r["cover"],
             "lyric": "http://img.xiami.net/lyric/%d.lrc" % r["id"] if r["lyric"] else ""} for r in songs]}}


def accesskey(r):
    return hashlib.md5(("key%d" % r["id"]).encode()).hexdigest()[:16].upper()


def kugou(path, q):
    if path == "/search":
        songs = find(q.get("keyword"), "title", "artist", "album")
        return {"status": 200, "info": "OK", "candidates": [
            {"id": str(r["id"]), "accesskey": accesskey(r), "song": r["title"], "singer": r["artist"], "duration": r["duration"] * 1000, "score": 60}
            for r in songs if r["lyric"]]}
    if path == "/download":
        r = by_id(q.get("id"))
        if not r or q.get("accesskey") != accesskey(r):
            return {"status": 404, "info": "no lyric"}
        return {"status": 200, "info": "OK", "fmt": "lrc", "charset": "utf8", "content": base64.b64encode(r["lyric"].encode()).decode()}


def kuwo_search(path, q):
    if path == "/r.s":
        songs = find(q.get("all"), "title", "artist", "album")[: int(q.get("rn", 30))]
        return quoted({"TOTAL": len(songs), "abslist": [
            {"MUSICRID": "MUSIC_%d" % r["id"], "SONGNAME": r["title"], "ARTIST": r["artist"], "ALBUM": r["album"],
             "DURATION": r["duration"], "web_albumpic_short": "120/" + r["cover"]} for r in songs]})


def kuwo_lyric(path, q):
    if path == "/newh5/singles/songinfoandlrc":
        r = by_id(q.get("musicId"))
        if not r:
            return {"status": 200, "data": {"lrclist": [], "songinfo": None}}
        return {"status": 200, "data": {"lrclist": [{"lineLyric": t, "time": "%.2f" % s} for s, t in timed_lines(r["lyric"])],
                                         "songinfo": {"songName": r["title"], "artist": r["artist"], "album": r["album"]}}}


def itunes(path, q):
    if path == "/search":
        songs = find(q.get("term"), "title", "artist", "album")[: int(q.get("limit", 50))]
        return {"resultCount": len(songs), "results": [
            {"wrapperType": "track", "kind": "song", "trackId": r["id"], "trackName": r["title"], "artistName": r["artist"],
             "collectionName": r["album"], "releaseDate": r["year"] + "-01-01T08:00:00Z" if r["year"] else "",
             "primaryGenreName": r["genre"], "trackNumber": r["track"], "discNumber": r["disc"], "trackTimeMillis": r["duration"] * 1000,
             "artworkUrl100": "https://is1-ssl.mzstatic.com/image/thumb/%s/100x100bb.jpg" % r["cover"]} for r in songs]}


def lastfm(path, q):
    if path == "/2.0/" and q.get("method") == "album.search":
        found = albums(find(q.get("album"), "album", "artist"))[: int(q.get("limit", 30))]
        return {"results": {"opensearch:totalResults": str(len(found)), "albummatches": {"album": [
            {"name": r["album"], "artist": r["artist"], "url": "https://www.last.fm/music/%s/%s" % (quote(r["artist"]), quote(r["album"])), "mbid": "",
             "image": [{"#text": "https://lastfm.freetls.fastly.net/i/u/%s/%s" % (size, r["cover"]), "size": name}
                       for size, name in (("34s", "small"), ("64s", "medium"), ("174s", "large"), ("300x300", "extralarge"))]} for r in found]}}}


def vgmdb(path, q):
    if path == "/search/albums":
        return {"query": q.get("q", ""), "results": {"albums": [
            {"link": "album/%d" % r["albumid"], "titles": {"en": r["album"]}, "release_date": r["year"] + "-01-01" if r["year"] else "", "catalog": "N/A"}
            for r in albums(find(q.get("q"), "album", "artist"))]}}
    m = re.fullmatch(r"/album/(\d+)", path)
    if m and album_records(int(m.group(1))):
        songs = album_records(int(m.group(1)))
        discs = []
        for disc in sorted({r["disc"] for r in songs}):
            tracks = [{"names": {"English": ""}} for _ in range(max(r["track"] for r in songs if r["disc"] == disc))]
            for r in songs:
                if r["disc"] == disc and r["track"] > 0:
                    tracks[r["track"] - 1] = {"names": {"English": r["title"]}, "track_length": "%d:%02d" % divmod(r["duration"], 60)}
            discs.append({"disc_length": "", "name": "Disc %d" % disc, "tracks": tracks})
        first = songs[0]
        return {"name": first["album"], "release_date": first["year"] + "-01-01" if first["year"] else "",
                "performers": [{"names": {"en": a}} for a in artists(first)], "discs": discs,
                "picture_full": "https://media.vgm.io/albums/" + first["cover"]}


def brainz(path, q):
    if path in ("/ws/2/recording", "/ws/2/recording/"):
        text = re.sub(r"\b\w+:", " ", q.get("query", "")).replace('"', " ").replace(" AND ", " ")
        songs = find(text, "title", "artist", "album")[: int(q.get("limit", 25))]
        return {"count": len(songs), "offset": 0, "recordings": [
            {"id": "rec-%d" % r["id"], "score": 100, "title": r["title"], "length": r["duration"] * 1000,
             "artist-credit": [{"name": a, "joinphrase": "/" if i < len(artists(r)) - 1 else ""} for i, a in enumerate(artists(r))],
             "releases": [{"id": "rel-%d" % r["albumid"], "title": r["album"], "date": r["year"],
                           "media": [{"position": r["disc"], "format": "CD", "track-offset": max(r["track"] - 1, 0),
                                      "track": [{"number": str(r["track"]), "title": r["title"]}]}]}]} for r in songs]}


def cover_of(name):
    path = os.path.join(FOLDER, os.path.basename(unquote(name)))
    return path if name and os.path.isfile(path) else None


PICTURES = {  # host: pattern whose group 1 is the picture file
    "p1.music.126.net": r"/cover/(.+)", "y.gtimg.cn": r"/music/photo_new/T002R500x500M000amid(\d+)\.jpg",
    "img.xiami.net": r"/images/album/(.+)", "img1.kwcdn.kuwo.cn": r"/star/albumcover/\d+/(.+)",
    "is1-ssl.mzstatic.com": r"/image/thumb/(.+)/\d+x\d+bb\.jpg", "lastfm.freetls.fastly.net": r"/i/u/[^/]+/(.+)",
    "media.vgm.io": r"/albums/(.+)", "coverartarchive.org": r"/release/rel-(\d+)/front(?:-\d+)?",
}
JSON = {"music.163.com": music163, "c.y.qq.com": qq, "api.xiami.com": xiami, "lyrics.kugou.com": kugou,
        "search.kuwo.cn": kuwo_search, "m.kuwo.cn": kuwo_lyric, "itunes.apple.com": itunes,
        "ws.audioscrobbler.com": lastfm, "vgmdb.info": vgmdb, "musicbrainz.org": brainz}


class Handler(BaseHTTPRequestHandler):
    def answer(self, body, kind):
        self.send_response(200 if body is not None else 404)
        body = body if body is not None else b"not found"
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        parts = urlsplit(self.path)
        host, _, path = parts.path.lstrip("/").partition("/")
        path = "/" + path
        q = {k: v[0] for k, v in parse_qs(parts.query).items()}
        if host in JSON:
            result = JSON[host](path, q)
            if result is not None:
                return self.answer((result if isinstance(result, str) else json.dumps(result, ensure_ascii=False)).encode(), "application/json; charset=utf-8")
        if host in PICTURES and re.fullmatch(PICTURES[host], path):
            name = re.fullmatch(PICTURES[host], path).group(1)
            if host in ("y.gtimg.cn", "coverartarchive.org"):
                name = (album_records(int(name)) or [{"cover": ""}])[0]["cover"]
            file = cover_of(name)
            if file:
                with open(file, "rb") as f:
                    return self.answer(f.read(), "image/png" if file.endswith(".png") else "image/jpeg")
        m = re.fullmatch(r"/lyric/(\d+)\.lrc", path)
        if host == "img.xiami.net" and m and by_id(m.group(1)):
            return self.answer(by_id(m.group(1))["lyric"].encode(), "text/plain; charset=utf-8")
        m = re.fullmatch(r"/l/lyrics/(\d+)\.lrc", path)
        if host == "search.crintsoft.com" and m and by_id(m.group(1)):
            return self.answer(by_id(m.group(1))["lyric"].encode(), "text/plain; charset=utf-8")
        if host == "updates.example" and path == "/musictag/version.html":
            with open(os.path.join(FOLDER, "version.txt"), encoding="utf-8") as f:
                return self.answer(("<html><body><p>当前版本：%s</p></body></html>" % f.read().strip()).encode(), "text/html; charset=utf-8")
        self.answer(None, "text/plain")

    def do_POST(self):
        host, _, path = urlsplit(self.path).path.lstrip("/").partition("/")
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if host != "search.crintsoft.com" or path != "searchlyrics.htm" or len(body) <= 22:
            return self.answer(None, "text/plain")
        query = ET.fromstring(minilyrics_decode(body).decode("utf-8"))
        songs = [r for r in find(query.get("title"), "title") if r["lyric"] and all(w in r["artist"].lower() for w in words(query.get("artist")))]
        result = ET.Element("return", {"result": "OK", "server_url": "http://search.crintsoft.com/"})
        for r in songs:
            ET.SubElement(result, "fileinfo", {"link": "lyrics/%d.lrc" % r["id"], "artist": r["artist"], "title": r["title"], "album": r["album"],
                                               "uploader": "stand-in", "timelength": str(r["duration"]), "rate": "5", "ratingscount": "1", "downloads": "1"})
        self.answer(minilyrics_encode(('<?xml version="1.0" encoding="UTF-8"?>' + ET.tostring(result, encoding="unicode")).encode()), "application/octet-stream")


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8765), Handler)
    print("http://127.0.0.1:%d" % server.server_port, flush=True)
    server.serve_forever()
