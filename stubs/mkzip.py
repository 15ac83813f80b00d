#!/usr/bin/env python3
"""Zips a stand-in package folder for the stand-in download server (used by build.sh).

The zip holds the folder's one top-level directory, with fixed timestamps so that the same
input gives the same file. Text files under a folder named EULA are stored as UTF-16LE with a
BOM, the encoding the code reads them in; everything else is stored as it is.
"""
import os
import sys
import zipfile

src, dst = sys.argv[1], sys.argv[2]
with zipfile.ZipFile(dst + ".tmp", "w", zipfile.ZIP_DEFLATED) as z:
    for root, dirs, files in os.walk(src):
        dirs.sort()
        for name in sorted(files):
            path = os.path.join(root, name)
            arc = os.path.relpath(path, src).replace(os.sep, "/")
            with open(path, "rb") as f:
                data = f.read()
            if "/EULA/" in "/" + arc and name.lower().endswith(".txt"):
                data = b"\xff\xfe" + data.decode("utf-8").encode("utf-16-le")
            info = zipfile.ZipInfo(arc, date_time=(2024, 1, 1, 0, 0, 0))
            info.external_attr = 0o644 << 16
            info.compress_type = zipfile.ZIP_DEFLATED
            z.writestr(info, data)
os.replace(dst + ".tmp", dst)
