#!/bin/bash
# Test certificates for the stand-in web service (stubs/StubServer): a test CA, the server's
# certificate and key (server.pfx for the stand-in, server.cer for config.xml's ServerCertFile)
# and a user certificate with the fixed serial number of config.xml's UserCertNum, put with its
# key into Mono's CurrentUser "My" store. The CA goes into Mono's per-user trust folder, so that
# the store's Find(..., validOnly: true) accepts the user certificate.
set -e
DIR="$(cd "$(dirname "$0")" && pwd)/certs"
SERIAL=0A1B2C3D4E5F6071
PASS=test
mkdir -p "$DIR" && cd "$DIR"
if [ ! -f user.pfx ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 7300 -subj "/CN=FG Test CA" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
    -keyout ca.key -out ca.pem
  for name in server user; do
    [ $name = user ] && serial=0x$SERIAL || serial=0x$(openssl rand -hex 8)
    # Mono's PKCS#12 import drops a key with a short D, DP, DQ or InverseQ (top byte zero): make another.
    until openssl req -newkey rsa:2048 -nodes -subj "/CN=FG test $name" -keyout $name.key -out $name.csr &&
      openssl rsa -in $name.key -traditional -outform der | openssl asn1parse -inform der | awk '/INTEGER/ {
        sub(/.* l= */, ""); l[++n] = $0 + 0 } END { exit !(l[4] >= 256 && l[7] >= 128 && l[8] >= 128 && l[9] >= 128) }'
    do :; done
    printf 'basicConstraints=CA:FALSE\nkeyUsage=digitalSignature,nonRepudiation\n' > $name.ext
    openssl x509 -req -in $name.csr -CA ca.pem -CAkey ca.key -set_serial $serial -days 7300 \
      -extfile $name.ext -out $name.pem
    openssl pkcs12 -export -legacy -in $name.pem -inkey $name.key -passout pass:$PASS -out $name.pfx
  done
  openssl x509 -in server.pem -outform der -out server.cer
fi
TRUST="$HOME/.config/.mono/new-certs/Trust"
mkdir -p "$TRUST"
cp ca.pem "$TRUST/$(openssl x509 -noout -subject_hash -in ca.pem).0"
# A user certificate of an earlier run has the same serial number: only the current one may stay.
for hash in $(certmgr -list -c My | awk '/Subject Name:/ { mine = /CN=FG test user/ } /Unique Hash:/ && mine { print $3 }'); do
  certmgr -del -c My "$hash" > /dev/null
done
certmgr -add -c -p $PASS My user.pfx > /dev/null
echo "certificates in $DIR; user certificate $SERIAL installed"
